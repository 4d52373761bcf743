/*
 * Base class for Android image filter drawers. A subclass only supplies an SkiaSharp filter
 * through CreateGPUFilter. Both public transform methods convert their input to an Android bitmap,
 * run it through an ImageFilterPerformer built on that filter, and convert the result back. The
 * editing hooks do nothing by default. They are reached from ImageFilterTransformDrawer, which
 * calls them only when the registered drawer derives from this class.
 */
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using SkiaSharp;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using AndroidBitmap = Android.Graphics.Bitmap;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers;

namespace Quaritro.Xamarin.PhotoEditor.Platforms.Android.ImageFilter.Drawers
{
    /// <summary>
    /// Image filter drawer.
    /// </summary>
    public abstract class ImageFilterDrawer : IImageFilterDrawer
    {
        /// <summary>
        /// Creates the image filter.
        /// </summary>
        /// <returns>The image filter.</returns>
        /// <param name="filter">Filter.</param>
        protected abstract SKImageFilter CreateGPUFilter(IImageFilter filter);

        #region IImageFilterDrawer implementation

        AndroidBitmap PerformTransformOnBitmap(IImageFilter filter, AndroidBitmap image)
        {
            // The Skia filter and the performer are created per call and disposed when the block
            // ends, so CreateGPUFilter must return a new instance each time rather than a cached
            // one.
            using (SKImageFilter skFilter = CreateGPUFilter(filter))
            using (ImageFilterPerformer performer = new(skFilter))
            {
                return performer.PerformTransformOnBitmap(image);
            }
        }

        public IImageSource PerformTransformOnImageSource(IImageFilter filter, IImageSource imageSource)
        {
            // Round trip: the image source becomes a native bitmap, is filtered, and is then
            // wrapped as an image source again.
            return PerformTransformOnBitmap(filter, imageSource.ToAndroidBitmap()).ToImageSource();
        }

        public IBitmap PerformTransformOnImage(IImageFilter filter, IBitmap bitmap, IPhotoEditor editor = null)
        {
            // The editor argument is not used on this path.
            return PerformTransformOnBitmap(filter, bitmap.ToNative()).ToBitmap();
        }

        #endregion

        #region ViewableTransformDrawer override
        /// <summary>
        /// Start editing photo editor view.
        /// </summary>
        /// <returns>The editing on editor.</returns>
        /// <param name="context">Context.</param>
        internal virtual object StartEditingPhotoEditorView(StartEditingViewableTransformContext<PhotoEditorView, ImageFilterTransform, ImageFilterTransformDrawer.SavedData> context)
        {
            // This null ends up as ImageFilterEditingSavedData in the transform drawer's editing
            // data.
            return null;
        }

        /// <summary>
        /// Stop editing photo editor view.
        /// </summary>
        /// <param name="context">Context.</param>
        internal virtual void StopEditingPhotoEditorView(StopEditingViewableTransformContext<PhotoEditorView, ImageFilterTransform, ImageFilterTransformDrawer.SavedData, ImageFilterTransformDrawer.EditingSavedData> context)
        {
        }
        #endregion
    }
}
