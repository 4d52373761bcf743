/*
 * Applies an image filter transform to the Android photo editor view and undoes it. Applying
 * filters the view's current image at once. It then shows the result immediately, or, when the
 * photo view is not ready yet, from a background loop that polls every 100 ms and posts to the
 * main thread. The original and filtered sources are kept in SavedData. Disapplying restores the
 * original and recycles the filtered bitmap, which also makes any pending poll give up. Editing
 * start and stop are forwarded to the per-filter drawer only when it derives from the Android
 * ImageFilterDrawer.
 */
using System;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawer;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using Microsoft.Maui.ApplicationModel;
using System.Threading.Tasks;
using Quaritro.Xamarin.PhotoEditor.Platforms.Android.ImageFilter.Drawers;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers
{
    /// <summary>
    /// Image filter transfom drawer.
    /// </summary>
    public class ImageFilterTransformDrawer
        : ViewableTransformDrawer<
          PhotoEditorView,
          ImageFilterTransform,
          ImageFilterTransformDrawer.SavedData,
          ImageFilterTransformDrawer.EditingSavedData>,
          IImageFilterTransformDrawer

    {
        /// <summary>
        /// Gets the drawer factory.
        /// </summary>
        /// <value>The drawer factory.</value>
        public IImageFilterDrawerFactory DrawerFactory { get; } = new ImageFilterDrawerFactory();

        /// <summary>
        /// Saved data.
        /// </summary>
        public class SavedData
        {
            /// <summary>
            /// Gets or sets the filtered image.
            /// </summary>
            /// <value>The filtered image.</value>
            public IImageSource FilteredImage { get; set; }
            /// <summary>
            /// Gets or sets the original image.
            /// </summary>
            /// <value>The original image.</value>
            public IImageSource OriginalImage { get; set; }
        }


        /// <summary>
        /// Editing data.
        /// </summary>
        public class EditingSavedData
        {
            /// <summary>
            /// Gets or sets the image filter editing saved data.
            /// </summary>
            /// <value>The image filter editing saved data.</value>
            public object ImageFilterEditingSavedData { get; set; }
        }

        /// <summary>
        /// Performs the apply on editor.
        /// </summary>
        /// <returns>The apply on editor.</returns>
        /// <param name="context">Context.</param>
        protected override SavedData ApplyOnPhotoEditorView(ApplyViewableTransformContext<PhotoEditorView, ImageFilterTransform> context)
        {
            var editor = context.PhotoEditorView;
            var filter = context.Transform.Filter;
            var filterDrawer = DrawerFactory.GetDrawerForFilter(filter);

            // With no filter nothing is shown and null is returned, so DisapplyPhotoEditorView
            // later returns early for this transform.
            if (filter == null)
            {
                return null;
            }

            // Source originale
            var originalImageSource = context.PhotoEditorView.ImageSource;

            // Source filtrée
            var filteredImageSource = filterDrawer.PerformTransformOnImageSource(filter, editor.ImageSource);

            // Vérifier si SubsamplingScaleImageView est prêt
            if (editor.PhotoView.IsReady)
            {
                // S'il est déjà prêt, appliquer immédiatement
                ApplyFilteredImage(context.PhotoEditorView, filteredImageSource);
            }
            else
            {
                // S'il n'est pas prêt, vérifier périodiquement
                Task.Run(() => ExecuteWithPeriodicCheck(editor, filteredImageSource));
            }

            // SavedData is returned even while the image is still waiting to be shown, so a
            // disapply can recycle the filtered bitmap before the poll applies it.
            return new SavedData() { OriginalImage = originalImageSource, FilteredImage = filteredImageSource };
        }

        /// <summary>
        /// Runs on a thread pool task and keeps polling until the view is ready or the filtered
        /// bitmap is found recycled.
        /// </summary>
        private async Task ExecuteWithPeriodicCheck(PhotoEditorView photoEditorView, IImageSource filteredImageSource)
        {
            bool isReady = false;
            while (!isReady)
            {
                await Task.Delay(100); // Attendre 100 ms entre chaque vérification
                // A recycled or disposed bitmap, as left by DisapplyPhotoEditorView, ends the loop
                // without touching the view.
                if (IsFilteredImageRecycled(filteredImageSource))
                {
                    return;
                }
                if (photoEditorView.PhotoView.IsReady)
                {
                    isReady = true;
                    // The view is updated on the main thread. Setting isReady ends the loop after
                    // this posting, so the image is posted at most once.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        // Checked again because a disapply may recycle the bitmap between the
                        // posting and the running of this callback.
                        if (!IsFilteredImageRecycled(filteredImageSource))
                        {
                            ApplyFilteredImage(photoEditorView, filteredImageSource);
                        }
                    });
                }
            }
        }

        private static bool IsFilteredImageRecycled(IImageSource filteredImageSource)
        {
            try
            {
                // Only a BitmapImageSource can report recycling; any other kind of source counts
                // as live.
                return filteredImageSource is BitmapImageSource filteredImage && filteredImage.Bitmap.IsRecycled;
            }
            catch (ObjectDisposedException)
            {
                // A disposed bitmap is treated the same as a recycled one.
                return true;
            }
        }

        private void ApplyFilteredImage(PhotoEditorView photoEditorView, IImageSource filteredImageSource)
        {
            // A null source, or one whose GetImage yields null, leaves the view unchanged.
            var image = filteredImageSource?.GetImage();
            if (image == null)
                return;

            photoEditorView.PhotoView.SetImage(Helpers.ImageSourceExtensions.ToSubscaleviewImageSource(filteredImageSource));
        }

        /// <summary>
        /// Disapplies the on editor.
        /// </summary>
        /// <param name="context">Context.</param>
        protected override void DisapplyPhotoEditorView(DisapplyViewableTransformContext<PhotoEditorView, ImageFilterTransform, SavedData> context)
        {
            if (context.SavedData == null)
            {
                return;
            }

            if (context.SavedData.OriginalImage != null)
            {
                // The view's current State is passed along with the original image, unlike the
                // apply path, which sets the filtered image without it.
                context.PhotoEditorView.PhotoView.SetImage(Helpers.ImageSourceExtensions.ToSubscaleviewImageSource(context.SavedData.OriginalImage), context.PhotoEditorView.PhotoView.State);
            }

            // Recycling happens after the original is restored, so the view is no longer given the
            // filtered bitmap when it is freed; an already disposed bitmap is ignored.
            if (context.SavedData.FilteredImage is BitmapImageSource filteredImage)
            {
                try
                {
                    if (!filteredImage.Bitmap.IsRecycled)
                    {
                        filteredImage.Bitmap.Recycle();
                    }
                }
                catch (ObjectDisposedException) { }
            }
        }

        /// <summary>
        /// Start editing photo editor view.
        /// </summary>
        /// <returns>The editing on editor.</returns>
        /// <param name="context">Context.</param>
        protected override EditingSavedData StartEditingPhotoEditorView(StartEditingViewableTransformContext<PhotoEditorView, ImageFilterTransform, SavedData> context)
        {
            var imageFilterTransform = context.Transform;
            // The success flag is not checked; the cast below handles a drawer that is absent or
            // is not an Android ImageFilterDrawer.
            DrawerFactory.TryGetDrawerForFilter(imageFilterTransform.Filter, out IImageFilterDrawer filterDrawer);

            var androidFilterDrawer = filterDrawer as ImageFilterDrawer;

            if (androidFilterDrawer == null)
            {
                // Filters without an Android drawer still get an EditingSavedData object, with a
                // null payload.
                return new EditingSavedData();
            }

            return new EditingSavedData()
            {
                ImageFilterEditingSavedData = androidFilterDrawer.StartEditingPhotoEditorView(context)
            };
        }

        /// <summary>
        /// Stop editing photo editor view.
        /// </summary>
        /// <param name="context">Context.</param>
        protected override void StopEditingPhotoEditorView(StopEditingViewableTransformContext<PhotoEditorView, ImageFilterTransform, SavedData, EditingSavedData> context)
        {
            DrawerFactory.TryGetDrawerForFilter(context.Transform.Filter, out IImageFilterDrawer filterDrawer);

            var androidFilterDrawer = filterDrawer as ImageFilterDrawer;

            // The stop call is forwarded only when the drawer derives from the Android
            // ImageFilterDrawer and editing data exists.
            if (androidFilterDrawer != null && context.EditingSavedData != null)
            {
                androidFilterDrawer.StopEditingPhotoEditorView(context);
            }
        }
    }
}
