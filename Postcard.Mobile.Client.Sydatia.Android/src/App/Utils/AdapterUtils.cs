/*
 * Extension that gets a view holder's Context from the holder's item view.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Utils
{
    public static class AdapterUtils
    {
        public static Context GetContext(this RecyclerView.ViewHolder holder)
        {
            return holder.ItemView.Context;
        }
    }
}
