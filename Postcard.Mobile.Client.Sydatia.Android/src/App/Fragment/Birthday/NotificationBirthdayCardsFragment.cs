/*
 * Fills the home section's StackLayout with one HomeCardFragment per entry in the view model's
 * CardViews. Each emission runs on the main thread, clears the container, adds a child fragment
 * for every card view model through AddFragment and then requests a new layout. The subscription
 * lives only while the fragment is activated.
 */
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using Android.Widget;
using Postcard.Mobile.Client.Sydatia.Android.App.Fragment.Home;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Layouts;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Birthday;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Fragment.Birthday
{
    using CardFragment = Home.HomeCardFragment;

    public class NotificationBirthdayCardsFragment : HomeSectionFragment<NotificationBirthdayCardsViewModel>
    {
        protected override void SetupBindings()
        {
            this.WhenActivated(disposeBag =>
            {
                this.WhenAnyValue(view => view.ViewModel.CardViews)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(cardViewModels =>
                    {
                        // Clearing first makes each emission replace the cards, so an unchanged
                        // list emitted again never shows duplicates.
                        StackLayout.RemoveAllViews();
                        foreach (var cardViewModel in cardViewModels)
                        {
                            var cardViewFragment = new CardFragment { ViewModel = cardViewModel };
                            StackLayout.AddFragment(cardViewFragment, this);
                        }

                        // A layout pass is requested once, after all children are added, instead
                        // of once per card.
                        StackLayout.RequestLayout();
                    })
                    .DisposeWith(disposeBag);
            });
        }
    }
}
