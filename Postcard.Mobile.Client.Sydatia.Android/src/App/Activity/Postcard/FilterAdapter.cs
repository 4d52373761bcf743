/*
 * Binds the controller's filter factories to RecyclerView rows, each labelled with the factory's
 * name and showing the shared thumbnail with that filter applied. Row size comes from the
 * activity's views, reached through the delegate. For that reason, holders can only be created
 * after the activity has measured its layout.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Java.Util;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.List;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Customization;
using System;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard
{
    public class FilterAdapter : ListAdapter<CustomizationFilterCrossController.TransformFactory>
    {
        public IFilterAdapter<FilterActivity> Delegate { get; set; }
        public Bitmap Bitmap;
        public FilterAdapter(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            var filterHolder = (FilterViewHolder)holder;

            var item = Items[position];
            filterHolder.Label.Text = item.Name;

            // A factory returning null marks an entry without a filter, so the thumbnail is shown
            // unchanged; ApplyFilter calls the factory again, so each bind invokes it twice.
            var transform = item.Factory();

            if (transform == null)
            {
                filterHolder.Preview.SetImageBitmap(Bitmap);
            }
            else
            {
                var result = ApplyFilter(Bitmap, item);
                filterHolder.Preview.SetImageBitmap(result);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var activity = Delegate.GetActivity();
            // Each row fills the list's height and takes the preview's aspect ratio.
            var recyclerViewHeight = activity.RecyclerView.MeasuredHeight;
            var originalWidth = activity.PreviewImageView.MeasuredWidth;
            var originalHeight = activity.PreviewImageView.MeasuredHeight;
            // For example, a 600×400 preview and a 120-pixel list give 600 / 400 × 120 = 180; the
            // int cast below truncates any fraction.
            var newWidth = originalWidth / (float)originalHeight * recyclerViewHeight;

            var view = CreateView(parent, Resource.Layout.layout_preview_filter);
            view.LayoutParameters.Height = recyclerViewHeight;
            view.LayoutParameters.Width = (int)newWidth;

            var filterViewHolder = new FilterViewHolder(view);
            // Shows the unfiltered thumbnail until OnBindViewHolder sets the row's own image.
            filterViewHolder.Preview.SetImageBitmap(Bitmap);

            return filterViewHolder;
        }

        private Bitmap ApplyFilter(Bitmap bitmap, CustomizationFilterCrossController.TransformFactory filter)
        {
            // Any transform that is not an ImageFilterTransform leaves the bitmap as it is.
            if (!(filter.Factory() is ImageFilterTransform transform))
            {
                return bitmap;
            }

            var drawer = new ImageFilterDrawerFactory().GetDrawerForFilter(transform.Filter);

            // The drawer for this filter works on the library's bitmap type, so the native bitmap
            // is converted with ToBitmap and the result converted back with ToNative.
            return drawer.PerformTransformOnImage(transform.Filter, bitmap.ToBitmap(), null).ToNative();
        }

        private class FilterViewHolder : RecyclerView.ViewHolder
        {
            public TextView Label { get; }
            public ImageView Preview { get; }
            public FilterViewHolder(View itemView) : base(itemView)
            {
                Label = itemView.FindViewById<TextView>(Resource.Id.tvLabel);
                Preview = itemView.FindViewById<ImageView>(Resource.Id.ivPreview);
                // Fails when the row layout lacks either the tvLabel or the ivPreview view.
                if (Label == null || Preview == null)
                {
                    throw new InvalidOperationException("No filter found");
                }
            }
        }
    }
}
