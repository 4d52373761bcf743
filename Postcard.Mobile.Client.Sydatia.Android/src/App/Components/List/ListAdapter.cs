/*
 * Provides a RecyclerView adapter base that holds a replaceable item list and raises ItemClicked
 * with the tapped row's view. The event args turn that view back into a layout position.
 * Subclasses create and fill the view holders and must call the base OnBindViewHolder so that
 * clicks are wired.
 */
using System;
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using AView = global::Android.Views.View;
using AndroidX.Fragment.App;
using Android.Content;
using ALayoutInflater = global::Android.Views.LayoutInflater;
using AViewGroup = global::Android.Views.ViewGroup;
namespace Postcard.Mobile.Client.Sydatia.Android.App.Components.List
{

   
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(AView view)
        {
            View = view;
        }

        public AView View { get; set; }

        public int GetPosition(RecyclerView recyclerView)
        {
           // Asks the RecyclerView for the layout position of the stored view, so it must be
           // called with the list that holds that view.
           return recyclerView.GetChildLayoutPosition(View);
        }
    }  
    
    public abstract class ListAdapter<TItem> : RecyclerView.Adapter
    {
        private IList<TItem> _items = new List<TItem>();
        public IList<TItem> Items
        {
            get => _items;
            set
            {
                _items = value;
                // Replacing the list redraws every row, because no item-level change is reported.
                NotifyDataSetChanged();
            }
        }

        public event EventHandler<ItemClickEventArgs> ItemClicked;
        protected AView CreateView(AViewGroup parent, int layoutId)
        {
            return ALayoutInflater.From(parent.Context).Inflate(layoutId, parent, false);
        }       
        
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Removing the handler before adding it keeps exactly one handler on each recycled row
            // view, since the same view is bound again and again.
            holder.ItemView.Click -= View_Click;
            holder.ItemView.Click += View_Click;
        }
        
        private void View_Click(object sender, EventArgs e)
        {
            // No event args are created when nothing is listening.
            if (ItemClicked == null) return;
            var v = (AView) sender;
            ItemClicked(this, new ItemClickEventArgs(v));
        }


        public override int ItemCount => _items.Count;
    }
    
    
}
