/*
 * Builds a vertical layout holding a child cards fragment, whose view model is made from this
 * sheet's id and names. While the sheet is active, it relays the child's Send to this sheet's Send
 * command.
 */
using Android.Views;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment;
using Postcard.Mobile.Client.Sydatia.Android.App.Fragment.Birthday;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Layouts;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Birthday;
using ReactiveUI;
using System.Reactive.Disposables.Fluent;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Birthday;

/// <summary>
/// The bottom sheet of a contact's birthday: the birthday cards to send; picking one sends its
/// parameters through the view model's Send.
/// </summary>
public class NotificationBirthdayDialogFragment : BottomSheetDialogFragmentBase<NotificationBirthdayViewModel>
{
    private NotificationBirthdayCardsFragment CardsFragment { get; set; }

    public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
    {
        var content = new LinearLayout(Context) { Orientation = Orientation.Vertical };
        // ViewModel must already be set when the view is created, because its Id and names seed
        // the child's view model.
        CardsFragment = new NotificationBirthdayCardsFragment
        {
            ViewModel = new NotificationBirthdayCardsViewModel(ViewModel.Id, ViewModel.Firstname, ViewModel.Lastname)
        };
        content.AddFragment(CardsFragment, this);

        this.WhenActivated(disposeBag =>
        {
            // InvokeCommand with a target uses whatever command view.ViewModel.Send holds at the
            // time, so each value the child emits runs it.
            CardsFragment.ViewModel.Send
                .InvokeCommand(this, view => view.ViewModel.Send)
                .DisposeWith(disposeBag);
        });

        return content;
    }
}
