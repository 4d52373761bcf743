/*
 * Draws one bitmap over a copy of another and leaves the input unchanged. The whole of ImageToDraw
 * is scaled into Position with antialiasing and bitmap filtering.
 */
using System.Drawing;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;
using Android.Graphics;

namespace Quaritro.Image.Transformations.Maui
{
    /// <summary>
    /// Draws ImageToDraw stretched into Position (pixels) over a copy of the image.
    /// </summary>
    public class ImageOverlayTransformation
    {
        public IBitmap ImageToDraw { get; set; }

        public Rectangle Position { get; set; }

        public IBitmap Transform(IBitmap image)
        {
            var native = image.ToNative();
            // A mutable copy in the same config, because the canvas needs a mutable target.
            var result = native.Copy(native.GetConfig(), true);
            using (var canvas = new Canvas(result))
            using (var paint = new Paint(PaintFlags.AntiAlias | PaintFlags.FilterBitmap))
            {
                // A null source rectangle takes the whole of ImageToDraw. Position (10, 20, 30,
                // 40) becomes Rect(10, 20, 40, 60), so x runs from 10 to 40 and y from 20 to 60.
                canvas.DrawBitmap(ImageToDraw.ToNative(), null, new Rect(Position.Left, Position.Top, Position.Right, Position.Bottom), paint);
            }
            return result.ToBitmap();
        }
    }
}
