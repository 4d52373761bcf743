using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;
using Android.Graphics;
using PointF = System.Drawing.PointF;

namespace Quaritro.Image.Transformations.Maui
{
    /// <summary>
    /// Writes TextToDraw over a copy of the image in Color, FontSize pixels high: the text's box
    /// (its width, from ascent to descent) has its top left corner at Center and is turned
    /// clockwise by Angle degrees about its own middle.
    /// </summary>
    public class DrawTextTransformation
    {
        public string TextToDraw { get; set; }

        public float Angle { get; set; }

        public float FontSize { get; set; }

        public System.Drawing.Color Color { get; set; }

        public PointF Center { get; set; }

        public IBitmap Transform(IBitmap image)
        {
            var native = image.ToNative();
            var result = native.Copy(native.GetConfig(), true);
            using (var canvas = new Canvas(result))
            using (var paint = new Paint(PaintFlags.AntiAlias))
            {
                paint.Color = new global::Android.Graphics.Color(Color.ToArgb());
                paint.TextSize = FontSize;
                var width = paint.MeasureText(TextToDraw);
                var ascent = paint.Ascent();
                var height = -ascent + paint.Descent();

                canvas.Translate(Center.X, Center.Y);
                canvas.Rotate(Angle, width / 2, height / 2);
                canvas.DrawText(TextToDraw, 0, -ascent, paint);
            }
            return result.ToBitmap();
        }
    }
}
