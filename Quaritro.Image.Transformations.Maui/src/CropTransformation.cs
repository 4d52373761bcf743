using System.Drawing;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;

namespace Quaritro.Image.Transformations.Maui
{
    /// <summary>
    /// Cuts the part of the image inside a rectangle, in pixels; the part of the rectangle outside
    /// the image is left out.
    /// </summary>
    public class CropTransformation
    {
        public CropTransformation(Rectangle rectangle)
        {
            Rectangle = rectangle;
        }

        public Rectangle Rectangle { get; }

        public IBitmap Transform(IBitmap image)
        {
            var rectangle = Rectangle.Intersect(Rectangle, new Rectangle(0, 0, image.Width, image.Height));
            return global::Android.Graphics.Bitmap.CreateBitmap(image.ToNative(), rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height).ToBitmap();
        }
    }
}
