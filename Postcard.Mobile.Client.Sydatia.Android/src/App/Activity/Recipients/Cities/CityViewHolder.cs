/*
 * Displays one city row by showing the view model's name and postal code and forwarding row
 * selection to the view model's Click command. Both subscriptions live only while the holder is
 * activated.
 */
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ReactiveUI.AndroidX;
using System;
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Recipients.Cities;

public class CityViewHolder : ReactiveRecyclerViewViewHolder<CityItemViewModel>
{
    public CityViewHolder(View itemView) : base(itemView)
    {
        City = itemView.FindViewById<TextView>(Resource.Id.city);
        ZipCode = itemView.FindViewById<TextView>(Resource.Id.city_zip_code);

        this.WhenActivated(disposeBag =>
        {
            // A change to either property re-emits both values together, and the text views are
            // written on the main thread.
            this
            .WhenAny(holder => holder.ViewModel.Name, holder => holder.ViewModel.PostalCode, (t, i) => new { City = t.Value, ZipCode = i.Value })
            .ObserveOn(RxApp.MainThreadScheduler)
            .Subscribe(x =>
            {
                City.Text = x.City;
                ZipCode.Text = x.ZipCode;
            })
            .DisposeWith(disposeBag);
            // Each selection of this row runs the view model's Click command.
            this.Selected
                .InvokeCommand(ViewModel, vm => vm.Click)
                .DisposeWith(disposeBag);
        });
    }

    private TextView City { get; set; }
    private TextView ZipCode { get; set; }
}
