using Android.Graphics;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;

namespace Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work
{
    /// <summary>
    /// Converts between Android bitmaps and the <see cref="IBitmap"/> the transformations work on;
    /// both ways share the pixels, nothing is copied.
    /// </summary>
    public static class BitmapExtensions
    {
        public static IBitmap ToBitmap(this Bitmap bitmap) => bitmap == null ? null : new NativeBitmap(bitmap);

        public static Bitmap ToNative(this IBitmap bitmap) => ((NativeBitmap)bitmap)?.Native;
    }
}
