/*
 * Renders the home section that lists contacts with upcoming birthdays. On activation it runs the
 * view model's command, turns each contact view model in Contacts into a ContactBirthdayFragment
 * card added to the section's stack, and shows or hides the whole section from HasContacts. Shared
 * setup such as the title comes from HomeSectionFragment.
 */
using System;
using System.Linq;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using ReactiveUI;
using Android.Views;
using DynamicData;
using Firebase.Crashlytics;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension.Reactive;
using Postcard.Mobile.Client.Sydatia.Android.App.Fragment.Home;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Fragment.Contact;

public class ContactsBirthdayFragment : HomeSectionFragment<ContactsBirthdayViewModel>
{
    protected override void SetupBindings()
    {
        this.WhenActivated(disposeBag =>
        {
            // A null view model is only logged to Crashlytics, and the section gets no bindings
            // instead of throwing during activation.
            if (ViewModel is null)
            {
                FirebaseCrashlytics.Instance.Log("ContactsBirthdayViewModel should not be null");
                return;
            }

            // The command's result is not used here; the subscription only triggers one execution
            // and is disposed on deactivation.
            ViewModel.GetWithUpcomingBirthday.Execute().Subscribe().DisposeWith(disposeBag);

            this.WhenAnyValue(view => view.ViewModel!.Contacts)
                .Select(contacts => contacts.Select(contact => new ContactBirthdayFragment { ViewModel = contact }))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(cardViews => StackLayout.AddRange(cardViews, fragmentStackLayout: this))
                .DisposeWith(disposeBag);

            this.WhenAnyValue(v => v.ViewModel!.HasContacts)
                .ToggleVisibility(RootView)
                .DisposeWith(disposeBag);
        });
    }
}
