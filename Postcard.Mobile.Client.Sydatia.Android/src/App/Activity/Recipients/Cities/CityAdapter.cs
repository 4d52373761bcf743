/*
 * Supplies the city list's RecyclerView with rows. The base adapter is fed a DynamicData
 * change-set stream of city view models, and this class only inflates the row layout and wraps it
 * in a CityViewHolder.
 */
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using ReactiveUI;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using DynamicData;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension.Reactive;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Recipients.Cities;

public class CityAdapter : FixReactiveRecyclerViewAdapter<CityItemViewModel>
{
    public CityAdapter(System.IObservable<DynamicData.IChangeSet<CityItemViewModel>> backingList) : base(backingList)
    {
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        ArgumentNullException.ThrowIfNull(parent.Context);
        // attachToRoot is false because the RecyclerView attaches each item view itself.
        return new CityViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.activity_list_city_item, parent, false));
    }
}
