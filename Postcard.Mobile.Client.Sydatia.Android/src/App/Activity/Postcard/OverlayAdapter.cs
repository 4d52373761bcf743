/*
 * Binds a list of Overlay items into rows that each show two images, the item's own thumbnail and
 * a blurred copy of the activity's thumbnail as the row's preview. OnCreateViewHolder inflates the
 * row layout and looks up both image views once, and OnBindViewHolder loads the images with Glide
 * on each bind. Delegate supplies the activity whose thumbnail is shared by all rows.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Load.Resource.Drawable;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.List;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Overlay;
using JP.Wasabeef.Glide.Transformations;
using Glide = Bumptech.Glide.Glide;
using File = Java.IO.File;
using Uri = global::Android.Net.Uri;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard;

public class OverlayAdapter : ListAdapter<Overlay>
{
  /// <summary>
  /// Must be assigned before the first bind, because OnBindViewHolder dereferences it without a
  /// null check.
  /// </summary>
  public IOverlayAdapter<OverlayActivity> Delegate { get; set; } = default!;
  
  public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
  {
    base.OnBindViewHolder(holder, position);
    
    var item = Items[position];
    var h = (OverlayViewHolder)holder;
    
    // A null Thumbnail clears the image, so a recycled holder does not keep another row's overlay.
    if (item.Thumbnail != null)
    {
      Glide.With(holder.ItemView.Context)
           .Load(Uri.FromFile(new File(item.Thumbnail)))
           .Transition(DrawableTransitionOptions.WithCrossFade())
           .Into(h.Overlay);
    }
    else
    {
      h.Overlay.SetImageBitmap(null);
    }
    
    var thumbnail = Delegate.GetActivity()._thumbnail;
    // Every row loads the same activity thumbnail, blurred with radius 30 and sampling 8.
    if (thumbnail != null)
    {
      Glide.With(holder.ItemView.Context)
           .Load(thumbnail)
           .Transform(new BlurTransformation(30, 8))
           .Transition(DrawableTransitionOptions.WithCrossFade())
           .Into(h.Preview);
    }
  }

  private class OverlayViewHolder : RecyclerView.ViewHolder
  {
    public readonly Action<Uri, ImageView> _bindImage;
    
    public ImageView Overlay { get; }
    public ImageView Preview { get; }
    
    public OverlayViewHolder(View itemView) : base(itemView)
    {
      Overlay = itemView.FindViewById<ImageView>(Resource.Id.image)!;
      Preview = itemView.FindViewById<ImageView>(Resource.Id.preview)!;
      
      // Fails at creation if the inflated layout lacks either id, rather than later at bind.
      if(Overlay == null || Preview == null) throw new InvalidOperationException("No overlay found");
    }
  }

  public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
  {
    return new OverlayViewHolder(CreateView(parent, Resource.Layout.adapter_overlay_item));
  }
}
