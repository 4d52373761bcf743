/*
 * Builds the country list rows: the adapter takes a DynamicData change set of country view models
 * and, for each new row, inflates the country cell layout and wraps it in a CountryHolder.
 */
using Android.Views;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;
using ReactiveUI.AndroidX;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Recipients.Countries
{
    public class CountryAdapter : ReactiveRecyclerViewAdapter<CountryItemViewModel>
    {
        public CountryAdapter(System.IObservable<DynamicData.IChangeSet<CountryItemViewModel>> backingList) 
            : base(backingList)
        {
        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The parent is passed so the cell's layout params resolve against it, while
            // attachToRoot false leaves attaching the row to the RecyclerView.
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.Cell_Country, parent, false);
            return new CountryHolder(view);
        }
    }
}
