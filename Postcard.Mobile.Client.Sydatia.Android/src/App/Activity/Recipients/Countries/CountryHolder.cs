/*
 * Binds a single country row to its view model. While the holder is activated, it shows the view
 * model's name in the text view and forwards the row's selection to the view model's Click
 * command. Both subscriptions go into the activation's dispose bag, so they end when the holder
 * deactivates.
 */
using System;
using Android.Views;
using Android.Widget;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;
using ReactiveUI;
using ReactiveUI.AndroidX;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using System.Reactive.Subjects;


namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Recipients.Countries
{
    public class CountryHolder : ReactiveRecyclerViewViewHolder<CountryItemViewModel>
    {
        TextView Country { get; set; }

        public CountryHolder(View itemView) : base(itemView)
        {
            Country = itemView.FindViewById<TextView>(Resource.Id.view_country);

            this.WhenActivated(disposeBag =>
            {
                // WhenAny follows ViewModel.Name through the ViewModel property, so a recycled
                // holder given a new view model shows the new name; updates are moved to the main
                // thread before touching the TextView.
                this
                    .WhenAny(holder => holder.ViewModel.Name, t => new { Country = t.Value })
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(x => Country.Text = x.Country)
                    .DisposeWith(disposeBag);

                // Selected is the holder's click observable from the ReactiveUI base; each
                // emission runs the Click command of the view model current at the time.
                Selected
                    .InvokeCommand(ViewModel, vm => vm.Click)
                    .DisposeWith(disposeBag);
            });
        }
    }
}
