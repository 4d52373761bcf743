using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;

namespace Quaritro.Image.Transformations.Maui
{
    /// <summary>
    /// Turns the image clockwise by Degrees; the result is as large as the turned image's bounds,
    /// so a quarter turn swaps width and height. No turn gives back the same image.
    /// </summary>
    public class RotateTransformation
    {
        public int Degrees { get; set; }

        public IBitmap Transform(IBitmap image)
        {
            if (Degrees % 360 == 0)
            {
                return image;
            }

            var native = image.ToNative();
            var matrix = new global::Android.Graphics.Matrix();
            matrix.PostRotate(Degrees);
            return global::Android.Graphics.Bitmap.CreateBitmap(native, 0, 0, native.Width, native.Height, matrix, true).ToBitmap();
        }
    }
}
