/*
 * Sticker list adapter built on ListAdapter. Each row is inflated from the sticker row layout, and
 * its image is loaded with Glide from the sticker's Image value with a cross-fade. The base
 * binding runs first, and Items and CreateView come from the base class.
 */
using System;
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.List;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Sticker;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Sticker
{
    public class StickerAdapter : ListAdapter<Core.Models.Resources.Sticker.Sticker>
    {
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            var imgUrl = Items[position].Image;
            // The holder is cast to StickerViewHolder, the only holder type this adapter creates.
            Glide.With(holder.ItemView.Context)
            .Load(imgUrl)
            .Transition(Bumptech.Glide.Load.Resource.Drawable.DrawableTransitionOptions.WithCrossFade())
            .Into(((StickerViewHolder)holder).StickerView);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new StickerViewHolder(CreateView(parent, Resource.Layout.Sticker_Item_Row));
        }

        private class StickerViewHolder : RecyclerView.ViewHolder
        {
            public StickerViewHolder(View itemView) : base(itemView)
            {
                StickerView = ItemView.FindViewById<ImageView>(Resource.Id.stickerImageView);
                // Fails when the row is created if the layout lacks the image view, rather than
                // later at bind time.
                if (StickerView == null)
                {
                    throw new InvalidOperationException("No stickerView found");
                }
            }

            public ImageView StickerView { get; set; }
        }
    }
}
