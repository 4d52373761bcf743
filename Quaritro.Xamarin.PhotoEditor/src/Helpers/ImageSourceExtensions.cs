/*
 * Bridges IImageSource to Android and Subsampling Scale Image View types by casting to the
 * editor's ImageSource class. Any other IImageSource implementation makes these methods throw
 * InvalidCastException.
 */
using Android.Graphics;
using Com.Davemorrissey.Labs.Subscaleview;
using Quaritro.Xamarin.PhotoEditor.Image;

namespace Quaritro.Xamarin.PhotoEditor.Helpers
{
    public static class ImageSourceExtensions
    {
        public static Bitmap ToAndroidBitmap([System.Diagnostics.CodeAnalysis.NotNull] this IImageSource imageSource) =>
            ((Quaritro.Xamarin.PhotoEditor.Image.ImageSource)imageSource).Bitmap;

        public static Bitmap ToAndroidBitmap([System.Diagnostics.CodeAnalysis.NotNull] this IImageSource imageSource, bool copy, bool mutable = true, bool recycleOriginal = true)
        {
            Bitmap bitmap = ((Quaritro.Xamarin.PhotoEditor.Image.ImageSource)imageSource).Bitmap;
            // With copy false, the caller gets whatever Bitmap yielded. With copy true, that
            // bitmap is copied and, by default, recycled, so only newBitmap is left usable.
            if (copy == false)
            {
                return bitmap;
            }
            var newBitmap = bitmap.Copy(bitmap.GetConfig(), mutable);
            if (recycleOriginal)
            {
                bitmap.Recycle();
            }
            return newBitmap;
        }

        public static IImageSource ToImageSource(
            [System.Diagnostics.CodeAnalysis.NotNull] this Bitmap bitmap) => new BitmapImageSource(bitmap);

        public static Com.Davemorrissey.Labs.Subscaleview.ImageSource ToSubscaleviewImageSource([System.Diagnostics.CodeAnalysis.NotNull] this IImageSource imageSource) => ((Quaritro.Xamarin.PhotoEditor.Image.ImageSource)imageSource).ToSubscaleviewImageSource();
    }
}
