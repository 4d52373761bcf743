/*
 * Shows one contact's initials, full name and formatted birthday in a card with a send button, and
 * wires them to a ContactBirthdayViewModel. OnCreateView inflates the card and caches its views.
 * OnViewCreated then registers bindings only if a view model was already assigned, so the parent
 * must set ViewModel before the view is created. The bindings live inside WhenActivated and are
 * disposed when the fragment deactivates.
 */
using System.Reactive.Disposables.Fluent;
using Android.OS;
using Android.Views;
using Android.Widget;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using ReactiveUI;
using ReactiveUI.AndroidX;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Fragment.Contact;

public class ContactBirthdayFragment : ReactiveFragment<ContactBirthdayViewModel>
{
    private TextView? _initialsTextView;
    private TextView? _fullNameTextView;
    private TextView? _birthdateTextView;
    private Button? _button;
    
    public override View? OnCreateView(
        LayoutInflater inflater,
        ViewGroup? container,
        Bundle? savedInstanceState)
    {
        var view = inflater.Inflate(Resource.Layout.cell_contact_birthday, container, false);

        _initialsTextView = view!.FindViewById<TextView>(Resource.Id.cell_contact_birthday_textViewInitials);
        _fullNameTextView = view.FindViewById<TextView>(Resource.Id.cell_contact_birthday_textViewFullname);
        _birthdateTextView = view.FindViewById<TextView>(Resource.Id.cell_contact_birthday_textViewBirthday);
        _button = view.FindViewById<Button>(Resource.Id.cell_contact_birthday_button);
        
        // The send label comes from the localized string table and is set once at creation; none
        // of the bindings below change it.
        _button!.Text = L.mp_send;
        
        return view;
    }

    public override void OnViewCreated(View view, Bundle? savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);

        // Without a view model no bindings are registered at all, and the card keeps the texts it
        // was inflated with.
        if (ViewModel is not null)
        {
            SetupBindings();
        }
    }

    private void SetupBindings()
    {
        this.WhenActivated(disposeBag =>
        {
            this.OneWayBind(
                    ViewModel,
                    vm => vm!.FullName,
                    v => v._fullNameTextView!.Text)
                .DisposeWith(disposeBag);

            this.OneWayBind(
                    ViewModel,
                    vm => vm!.Initials,
                    v => v._initialsTextView!.Text)
                .DisposeWith(disposeBag);

            this.OneWayBind(
                    ViewModel,
                    vm => vm!.BirthdayFormatted,
                    v => v._birthdateTextView!.Text)
                .DisposeWith(disposeBag);

            // Clicking the button executes Send, and the button's enabled state follows the
            // command's CanExecute.
            this.BindCommand(ViewModel, x => x.Send, v => v._button).DisposeWith(disposeBag);
        });
    }
}
