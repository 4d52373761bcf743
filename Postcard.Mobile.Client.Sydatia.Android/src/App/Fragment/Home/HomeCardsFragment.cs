/*
 * Renders the home section of cards. Each view model in CardViews becomes a HomeCardFragment added
 * to the section's stack, and the section is shown only while CardViews holds at least one item.
 * The title and the layout come from HomeSectionFragment.
 */
using System;
using System.Linq;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using Android.Views;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension.Reactive;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Home;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Fragment.Home;

public class HomeCardsFragment : HomeSectionFragment<HomeCardsViewModel>
{
    protected override void SetupBindings()
    {
        this.WhenActivated(disposeBag =>
        {
            this.WhenAnyValue(view => view.ViewModel!.CardViews)
                .Select(contacts => contacts.Select(contact => new HomeCardFragment { ViewModel = contact }))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(cardViews => StackLayout.AddRange(cardViews, fragmentStackLayout: this))
                .DisposeWith(disposeBag);

            // For example, an empty CardViews yields false, which is passed to ToggleVisibility
            // for RootView.
            this.WhenAnyValue(v => v.ViewModel!.CardViews)
                .Select(cards => cards.Count > 0)
                .ToggleVisibility(RootView)
                .DisposeWith(disposeBag);
        });
    }
}
