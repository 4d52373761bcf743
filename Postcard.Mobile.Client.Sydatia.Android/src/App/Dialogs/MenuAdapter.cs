/*
 * Binds menu items to rows built from the item_menu layout. Each row holds one TextView that shows
 * the item's Label.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.List;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Dialogs;

public class MenuAdapter : ListAdapter<MenuItemViewModel>
{
    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        // The base binding runs first, then the row's text is set from the item at the same
        // position.
        base.OnBindViewHolder(holder, position);

        var label = Items[position].Label;

        ((MenuViewHolder)holder).Label.Text = label;
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        // CreateView is inherited and inflates item_menu for the parent.
        return new MenuViewHolder(CreateView(parent, Resource.Layout.item_menu));
    }

    class MenuViewHolder : RecyclerView.ViewHolder
    {
        public readonly TextView Label;

        public MenuViewHolder(View itemView) : base(itemView)
        {
            Label = itemView.FindViewById<TextView>(Resource.Id.Label);

            // The holder fails fast if the layout has no Label view, so a broken layout shows up
            // at creation and not as a null reference while binding.
            if (Label == null)
            {
                throw new InvalidOperationException("No menu element found");
            }
        }
    }
}
