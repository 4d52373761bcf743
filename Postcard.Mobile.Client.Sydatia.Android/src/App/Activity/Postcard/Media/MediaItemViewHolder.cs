/*
 * RecyclerView view holders for each kind of entry in the postcard media lists. Each implements
 * IBindedViewHolder, whose untyped OnBind(object) casts the model with "as" and calls a typed
 * overload. The photo, video, overlay and blank overlay holders first copy the item view's
 * Selected state onto their selection marker. Image loading is not done here: the photo, video and
 * overlay holders get a delegate from the adapter that loads a file or path into their ImageView.
 * The IntPtr constructors, used when the runtime rewraps a Java object, set no fields.
 */
using System;
using System.Linq;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media.Item;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;
using File = Java.IO.File;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media
{
    /// <summary>
    /// Shared base for media-file holders: TMediaStore fixes which item type the typed OnBind
    /// receives.
    /// </summary>
    public abstract class MediaItemViewHolder<TMediaStore>: RecyclerView.ViewHolder, IBindedViewHolder
    where TMediaStore: BaseMediaStore
    {
        protected MediaItemViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected MediaItemViewHolder(View itemView) : base(itemView)
        {
            Image = itemView.FindViewById<ImageView>(Resource.Id.imageview);
            Time = itemView.FindViewById<TextView>(Resource.Id.timeTextView);
            // Looked up through ItemView, which the base constructor has already set to itemView,
            // so it finds the same view as the two lines above.
            Selected = ItemView.FindViewById<View>(Resource.Id.selected);
        }
        
        public void OnBind(object model)
        {
            // MediaObservableAdapter sets ItemView.Selected just before binding, so the marker
            // mirrors which position is selected.
            Selected.Selected = ItemView.Selected;
            // A model of another type becomes null through the as cast and is still passed to the
            // typed overload.
            OnBind(model as TMediaStore);
        }

        public abstract void OnBind(TMediaStore model);

        public ImageView Image { get; set; }
        
        public TextView Time { get; set; }
        
        public View Selected { get; set; }
    }
    
    public class PhotoMediaItemViewHolder: MediaItemViewHolder<PhotoMediaStore>
    {
        /// <summary>
        /// Supplied by the adapter; the object it returns is ignored.
        /// </summary>
        private readonly Func<File, ImageView, object> _bindImage;

        public PhotoMediaItemViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        
        public PhotoMediaItemViewHolder(View itemView, Func<File, ImageView, object> bindImage) : base(itemView)
        {
            _bindImage = bindImage;
        }

        public override void OnBind(PhotoMediaStore model)
        {
            // The stored path is wrapped in a Java File so the delegate can load it from disk.
            var file = new File(model.Path);
            _bindImage(file, Image);
        }
    }
    
    public class VideoMediaItemViewHolder: MediaItemViewHolder<VideoMediaStore>
    {
        private readonly Func<File, ImageView, object> _bindImage;
        
        public VideoMediaItemViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        
        public VideoMediaItemViewHolder(View itemView, Func<File, ImageView, object> bindImage) : base(itemView)
        {
            _bindImage = bindImage;
        }

        public override void OnBind(VideoMediaStore model)
        {
            var file = new File(model.Path);
            _bindImage(file, Image);
            // A null duration clears the label rather than leaving text from a recycled row.
            Time.Text = model.Duration ?? string.Empty;
        }
    }
    
    public class ImportItemViewHolder: RecyclerView.ViewHolder, IBindedViewHolder
    {
        private AndroidX.AppCompat.Widget.AppCompatImageView _image;
        
        private TextView _text;
        
        public ImportItemViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ImportItemViewHolder(View itemView) : base(itemView)
        {
        }

        /// <summary>
        /// Resolved on first access and cached. It works after either constructor because it reads
        /// ItemView at that moment.
        /// </summary>
        public ImageView Image => _image ?? (_image = ItemView.FindViewById<AndroidX.AppCompat.Widget.AppCompatImageView>(Resource.Id.importImageView));
        
        public TextView Text => _text ?? (_text = ItemView.FindViewById<TextView>(Resource.Id.importTextView));
        
        public void OnBind(object model)
        {
            OnBind(model as ImportItem);
        }

        public void OnBind(ImportItem model)
        {
            // ImageRessource is passed straight to SetImageResource as an Android resource id.
            Image.SetImageResource(model.ImageRessource);
            Text.Text = model.Text;
        }
    }
    
    public class LayoutItemViewHolder: RecyclerView.ViewHolder, IBindedViewHolder
    {
        private CustomView.LayoutView _layoutView;
        public LayoutItemViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public LayoutItemViewHolder(View itemView) : base(itemView)
        {
        }

        public CustomView.LayoutView LayoutView => _layoutView ?? (_layoutView = ItemView.FindViewById<CustomView.LayoutView>(Resource.Id.layoutView));
        
        public void OnBind(object model)
        {
            OnBind(model as LayoutItem);
        }

        public void OnBind(LayoutItem model)
        {
            // Each editor view of the template becomes one RectF from its left, top, right and
            // bottom values, so a template with two editor views yields two rectangles. The list
            // is rebuilt on every bind.
            LayoutView.RectF = model.Template.EditorViews.Select(e => new global::Android.Graphics.RectF(e.Left, e.Top, e.Right, e.Bottom)).ToList();
        }
    }

    public class OverlayItemViewHolder : RecyclerView.ViewHolder, IBindedViewHolder
    {
        private readonly Func<string, ImageView, object> _bindImage;

        public ImageView Image { get; set; }
        public View Selected { get; set; }

        public OverlayItemViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public OverlayItemViewHolder(View itemView, Func<string, ImageView, object> bindImage) : base(itemView)
        {
            Image = itemView.FindViewById<ImageView>(Resource.Id.overlayImageView);
            Selected = itemView.FindViewById<View>(Resource.Id.selected);
            _bindImage = bindImage;
        }

        public void OnBind(object model)
        {
            Selected.Selected = ItemView.Selected;
            OnBind(model as OverlayItem);
        }

        public void OnBind(OverlayItem model)
        {
            _bindImage(model.PathForPicasso(), Image);
        }
    }

    public class BlankOverlayItemViewHolder: RecyclerView.ViewHolder, IBindedViewHolder
    {
        public ImageView Image { get; set; }
        public View Selected { get; set; }

        public BlankOverlayItemViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public BlankOverlayItemViewHolder(View itemView) : base(itemView)
        {
            Image = itemView.FindViewById<ImageView>(Resource.Id.overlayImageView);
            Selected = itemView.FindViewById<View>(Resource.Id.selected);
        }

        /// <summary>
        /// Only the selection marker changes on bind; the blank entry has nothing else to show.
        /// </summary>
        public void OnBind(object model)
        {
            Selected.Selected = ItemView.Selected;
            OnBind(model as BlankOverlayItem);
        }

        public void OnBind(BlankOverlayItem model)
        {
            //No op
        }
    }
}
