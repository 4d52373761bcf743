/*
 * Places a text item by a normalized TopLeft point, with FontSize as a fraction of canvas height
 * and a rotation Angle. DrawMatrix measures the text at the current canvas size and stores the
 * pixel Width and Height. It then rotates Matrix about the text's centre. Draw translates the
 * canvas to TopLeft, and DrawContent renders the text into a temporary bitmap that is drawn
 * through Matrix. Rotate, SetScale and Translate act only when Editable and raise Change with
 * angle, point, text and font size. Width and Height are overwritten by every measurement,
 * including hit tests.
 */
using System;
using Android.Graphics;
using Android.Text;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Bitmap = Android.Graphics.Bitmap;
using Canvas = Android.Graphics.Canvas;

namespace Quaritro.Xamarin.PhotoEditor.Widgets.entity
{
    public class TextEntity : IMotionEntity 
    {
        /// <summary>
        /// Reused coordinate buffers for PointInLayerRect, as x,y corner pairs.
        /// </summary>
        private float[] srcPoints = new float[10];
        private float[] destPoints  = new float[10];

        public TextEntity()
        {
        }

        public event EventHandler<MotionEntityUpdateEventArgs> Change;

        public string Id { get; } = Guid.NewGuid().ToString("D");

        /// <summary>
        /// A font size of 0.1 on an 800 pixel tall canvas draws 80 pixel text; the default of 1
        /// fills the whole height.
        /// </summary>
        public float FontSize { get; set; } = 1;

        public float Angle { get; set; }

        /// <summary>
        /// Fractions of the canvas. Translate mutates this PointF in place, so sharing the instance
        /// shares the movement.
        /// </summary>
        public PointF TopLeft { get; set; } = new PointF(0f, 0f);

        public string Text { get; set; }

        public Matrix Matrix { get; }  = new Matrix();

        public bool Editable { get; set; }

        public global::Android.Graphics.Color Color { get; set; }

        /// <summary>
        /// Pixel measurements of the text, recomputed on each DrawMatrix and DrawContent call.
        /// </summary>
        public float Width { get; set; }

        public float Height { get; set; }

        private PointF _lastPointF;
        
        /// <summary>
        /// The matrix is rebuilt before drawing so that rotation uses this canvas's text
        /// measurements.
        /// </summary>
        public virtual void Draw(Canvas canvas, Paint paint)
        {
            PreDrawMatrix(canvas.Width, canvas.Height);
            DrawMatrix(canvas.Width, canvas.Height);

            canvas.Save();
            var translateY = TopLeft.Y * canvas.Height;
            var translateX = TopLeft.X * canvas.Width;
            canvas.Translate(translateX,translateY);
            
            DrawContent(canvas, paint);
            canvas.Restore();
        }

        protected virtual void PreDrawMatrix(int canvasWidth, int height)
        {
            
        }

        /// <summary>
        /// Blank or whitespace text gets a 0.1 by 0.1 placeholder size, so hit tests still have a
        /// tiny area.
        /// </summary>
        private void DrawMatrix(float canvasWidth, float canvasHeight)
        {
            Matrix.Reset();

            if (!string.IsNullOrWhiteSpace(Text))
            {
                using (var tp = new TextPaint())
                {
                    tp.SetStyle(Paint.Style.Fill);
                    tp.AntiAlias = true;
                    tp.Color = Color;
                    tp.TextSize = FontSize * canvasHeight;
                    // With the 1 by 1 size that hit tests use by default, most font sizes fall
                    // below 1 and are clamped to 1 pixel.
                    if (tp.TextSize < 1)
                    {
                        tp.TextSize = 1;
                    }

                    Width  = tp.MeasureText(Text);
                    // Ascent is negative, so negating it and adding descent gives the full line
                    // height.
                    Height = -tp.Ascent() + tp.Descent();
                }
            }
            else
            {
                Width  = 0.1f;
                Height = 0.1f;
            }
            
            float pivotX = Width * 0.5f;
            float pivotY = Height * 0.5f;
            
            Matrix.PreRotate(Angle, pivotX, pivotY);
        }

        public void Rotate(float rotationAngle)
        {
            if (!Editable)
            {
                return;
            }
            
            Angle += rotationAngle;
            // C# remainder keeps the sign, so the result stays between -360 and 360.
            Angle %= 360;
            
            OnChange(new PointFMotionEntityUpdateEventArgs
            {
                Angle = Angle,
                PointF = TopLeft.ToSystemDrawingPointF(),
                Text = Text,
                FontSize = FontSize
            });
        }

        /// <summary>
        /// Scale is added to FontSize rather than multiplied. Going from 0.06 with -0.03 gives
        /// 0.03, which is raised to the 0.05 floor. After that, a zero or negative scale returns
        /// without raising an event.
        /// </summary>
        public void SetScale(float scale)
        {
            if (!Editable)
            {
                return;
            }

            var isMinFontSize = FontSize <= 0.05f;

            if (isMinFontSize && scale <= 0)
            {
                return;
            }

            FontSize += scale;
            
            if (FontSize < 0.05f)
            {
                FontSize = 0.05f;
            }

            OnChange(new PointFMotionEntityUpdateEventArgs
            {
                Angle = Angle,
                PointF = TopLeft.ToSystemDrawingPointF(),
                Text = Text,
                FontSize = FontSize
            });
        }

        /// <summary>
        /// Deltas are fractions of the canvas, added to TopLeft's fields.
        /// </summary>
        public void Translate (float deltaX, float deltaY)
        {
            if (!Editable)
            {
                return;
            }
            TopLeft.X += deltaX;
            TopLeft.Y += deltaY;
            
            OnChange(new PointFMotionEntityUpdateEventArgs
            {
                Angle = Angle,
                PointF = TopLeft.ToSystemDrawingPointF(),
                Text = Text,
                FontSize = FontSize
            });
        }

        /// <summary>
        /// The default 1 by 1 size means normalized input; pass the view size for pixels. This call
        /// remeasures the text, which rewrites Width, Height and Matrix for that size until the
        /// next Draw.
        /// </summary>
        public bool PointInLayerRect(PointF point, float width = 1, float height = 1)
        {
            _lastPointF = point;

            DrawMatrix(width, height);

            var top = height * TopLeft.Y;
            var left = width * TopLeft.X;
            
            var translateY = top;
            var translateX = left;
            
            // Moves the point into the frame where the text's top-left is the origin, matching
            // Draw's translation.
            var touchPoint = new PointF(_lastPointF.X - translateX , _lastPointF.Y - translateY);
            
            var p0 = new PointF();  
            var p1 = new PointF();        
            var p2 = new PointF();        
            var p3 = new PointF();        
            
            srcPoints[0] = 0;
            srcPoints[1] = 0;
            srcPoints[2] = Width; //width
            srcPoints[3] = 0;
            srcPoints[4] = Width; //width
            srcPoints[5] = Height; //height
            srcPoints[6] = 0;
            srcPoints[7] = Height; //height
            srcPoints[8] = 0;
            srcPoints[8] = 0;
            
            Matrix.MapPoints(destPoints, srcPoints);
            
            p0.X = destPoints[0];
            p0.Y = destPoints[1];
            
            p1.X = destPoints[2];
            p1.Y = destPoints[3];
            
            p2.X = destPoints[4];
            p2.Y = destPoints[5];
            
            p3.X = destPoints[6];
            p3.Y = destPoints[7];
            
            // The mapped corners form a rotated quad, tested as the two triangles that share the
            // p0 to p2 diagonal.
            return touchPoint.PointInTriangle(p0, p1, p2) || touchPoint.PointInTriangle(p0, p3, p2);
        }

        /// <summary>
        /// Debug overlay: draws the last hit-test point and both test triangles, using the current
        /// Matrix, Width and Height.
        /// </summary>
        public void DrawPointInLayerRect(Canvas canvas) 
        {
            if (_lastPointF == null)
            {
                return;
            }
            
            var parentHeight = canvas.Height;
            var parentWidth = canvas.Width;

            var top = parentHeight * TopLeft.Y;
            var left = parentWidth * TopLeft.X;
            
            var translateY = top;
            var translateX = left;
            
            var touchPoint = new PointF(_lastPointF.X - translateX , _lastPointF.Y - translateY);
           
            var p0 = new PointF();
            var p1 = new PointF();
            var p2 = new PointF();
            var p3 = new PointF();
            var destPoints = new float[10];
            var srcPoints = new float[10];
            srcPoints[0] = 0;
            srcPoints[1] = 0;
            srcPoints[2] = Width; //width
            srcPoints[3] = 0;
            srcPoints[4] = Width; //width
            srcPoints[5] = Height; //height
            srcPoints[6] = 0;
            srcPoints[7] = Height; //height
            srcPoints[8] = 0;
            srcPoints[8] = 0;
            
            Matrix.MapPoints(destPoints, srcPoints);
            
            p0.X = destPoints[0];
            p0.Y = destPoints[1];
            
            p1.X = destPoints[2];
            p1.Y = destPoints[3];
            
            p2.X = destPoints[4];
            p2.Y = destPoints[5];
            
            p3.X = destPoints[6];
            p3.Y = destPoints[7];
            
            Paint pt = new Paint(PaintFlags.AntiAlias);
            pt.Color = global::Android.Graphics.Color.Red;
            pt.StrokeWidth = 16;
            
            Paint pt2 = new Paint(PaintFlags.AntiAlias);
            pt2.Color = global::Android.Graphics.Color.Green;
            pt2.StrokeWidth = 16;
            pt2.SetStyle(Paint.Style.Stroke);
            
            canvas.DrawPoint(touchPoint.X,touchPoint.Y, pt);
            
            var path1 = new global::Android.Graphics.Path();
            path1.MoveTo(p0.X, p0.Y);
            path1.LineTo(p1.X, p1.Y);
            path1.MoveTo(p1.X, p1.Y);
            path1.LineTo(p2.X, p2.Y);
            path1.MoveTo(p2.X, p2.Y);
            path1.LineTo(p0.X, p0.Y);
            path1.Close();
            
            var path2 = new global::Android.Graphics.Path();
            path2.MoveTo(p0.X, p0.Y);
            path2.LineTo(p3.X, p3.Y);
            path2.MoveTo(p3.X, p3.Y);
            path2.LineTo(p2.X, p2.Y);
            path2.MoveTo(p2.X, p2.Y);
            path2.LineTo(p0.X, p0.Y);
            path2.Close();
            
            canvas.DrawPath(path1, pt2);
            canvas.DrawPath(path2, pt2);
        }

        /// <summary>
        /// Holds no resources, so there is nothing to free.
        /// </summary>
        public void Release()
        {
        }
        
        /// <summary>
        /// Whitespace-only text draws nothing.
        /// </summary>
        protected void DrawContent(Canvas canvas, Paint paint)
        {
            if (string.IsNullOrWhiteSpace(Text))
            {
                return;
            }

            using (var tp = new TextPaint())
            {
                tp.SetStyle(Paint.Style.Fill);
                tp.AntiAlias = true;
                tp.Color = Color;
                // Unlike DrawMatrix, this size is not clamped to a 1 pixel minimum.
                tp.TextSize = FontSize * canvas.Height;
                
                
                Width  = tp.MeasureText(Text);
                Height = -tp.Ascent() + tp.Descent();
                
                // Setting the layout width to the measured width keeps the text on a single line.
                using (var staticLayout = new StaticLayout(Text, tp, (int) Math.Ceiling(Width), Layout.Alignment.AlignNormal, 1.0f, 0.0f, false))
                {
                    // The bitmap width is rounded up and the height truncated, matching the
                    // layout's pixel size.
                    var sb = Bitmap.CreateBitmap((int) Math.Ceiling(Width), (int) (Height),
                        Bitmap.Config.Argb8888);
                    using (var c = new Canvas(sb))
                    {
                        c.Save();
                        staticLayout.Draw(c);
                        c.Restore();
                    }
                    
                    // Drawing through Matrix applies the rotation about the text's centre inside
                    // the frame already translated to TopLeft.
                    canvas.DrawBitmap(sb, Matrix, paint);
                    // Frees the temporary bitmap's pixel memory once it has been drawn.
                    sb?.Recycle();
                }
            }
        }

        protected virtual void OnChange(MotionEntityUpdateEventArgs e)
        {
            Change?.Invoke(this, e);
        }
    }
}
