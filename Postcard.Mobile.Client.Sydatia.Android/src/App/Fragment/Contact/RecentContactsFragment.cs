/*
 * Shows a home section with the user's recent contacts as a horizontal row of child fragments.
 * OnCreateView inflates the row layout, keeps its inner LinearLayout in HorizontalStackLayout and
 * appends the row to the base StackLayout. On activation, SetupBindings starts loading recipients,
 * rebuilds the row each time Contacts changes and shows or hides RootView from HasContacts. The
 * subscriptions write into HorizontalStackLayout, so they rely on OnCreateView having run first.
 */
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Firebase.Crashlytics;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension.Reactive;
using Postcard.Mobile.Client.Sydatia.Android.App.Fragment.Home;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Fragment.Contact;

public class RecentContactsFragment : HomeSectionFragment<RecentContactsViewModel>
{
    private LinearLayout HorizontalStackLayout { get; set; }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        var view = base.OnCreateView(inflater, container, savedInstanceState)!;
        // The layout is inflated with attachToRoot false, so it is not yet in the hierarchy; the
        // AddView call below attaches it to StackLayout.
        var contactsView = inflater!.Inflate(Resource.Layout.view_home_recent_contacts, container, false);
        ArgumentNullException.ThrowIfNull(contactsView, nameof(contactsView));
        HorizontalStackLayout = contactsView.FindViewById<LinearLayout>(Resource.Id.linear_layout);
        StackLayout.AddView(contactsView);
        return view;
    }

    protected override void SetupBindings()
    {
        this.WhenActivated(disposeBag =>
        {
            // With no view model, the fact is logged to Crashlytics and no bindings are made, so
            // the section keeps its inflated state.
            if (ViewModel == null)
            {
                FirebaseCrashlytics.Instance.Log($"{nameof(RecentContactsViewModel)} should not be null");
                return;
            }

            // The command's subscription lives in the activation bag and ends on deactivation.
            ViewModel.GetMostRecentRecipients.Execute().Subscribe().DisposeWith(disposeBag);

            // Each Contacts emission creates new child fragments, and AddRange clears the row
            // before adding them, so the row always mirrors the latest list and never stacks old
            // entries.
            this.WhenAnyValue(view => view.ViewModel.Contacts)
                .Select(contacts => contacts.Select(contact => new RecentContactFragment { ViewModel = contact }))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(cardViews => HorizontalStackLayout.AddRange(cardViews, this))
                .DisposeWith(disposeBag);

            // DistinctUntilChanged and the main-thread hop happen inside ToggleVisibility.
            this.WhenAnyValue(v => v.ViewModel.HasContacts)
                .ToggleVisibility(RootView).DisposeWith(disposeBag);
        });
    }
}
