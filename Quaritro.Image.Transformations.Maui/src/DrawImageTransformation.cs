using System.Drawing;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;
using Android.Graphics;
using PointF = System.Drawing.PointF;

namespace Quaritro.Image.Transformations.Maui
{
    /// <summary>
    /// Draws ImageToDraw over a copy of the image, stretched into Position and turned clockwise by
    /// Angle degrees about Center, or about the middle of Position when Center is the empty point
    /// (all in pixels).
    /// </summary>
    public class DrawImageTransformation
    {
        public IBitmap ImageToDraw { get; set; }

        public RectangleF Position { get; set; }

        public float Angle { get; set; }

        public PointF Center { get; set; }

        public IBitmap Transform(IBitmap image)
        {
            var native = image.ToNative();
            var toDraw = ImageToDraw.ToNative();
            var pivot = Center.IsEmpty ? new PointF(Position.X + Position.Width / 2, Position.Y + Position.Height / 2) : Center;

            var matrix = new Matrix();
            matrix.PostScale(Position.Width / toDraw.Width, Position.Height / toDraw.Height);
            matrix.PostTranslate(Position.X, Position.Y);
            matrix.PostRotate(Angle, pivot.X, pivot.Y);

            var result = native.Copy(native.GetConfig(), true);
            using (var canvas = new Canvas(result))
            using (var paint = new Paint(PaintFlags.AntiAlias | PaintFlags.FilterBitmap))
            {
                canvas.DrawBitmap(toDraw, matrix, paint);
            }
            return result.ToBitmap();
        }
    }
}
