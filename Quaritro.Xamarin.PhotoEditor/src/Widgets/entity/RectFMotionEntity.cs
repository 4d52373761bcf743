/*
 * Provides a movable, rotatable and scalable on-canvas item whose placement is a rectangle in
 * normalized canvas coordinates, where 0 to 1 spans the canvas. Each Draw records the canvas size
 * and rebuilds Matrix to scale the item's own Width by Height content to that rectangle and rotate
 * it about its centre. It then translates the canvas to the rectangle's top-left and lets the
 * subclass render in DrawContent. Rotate, SetScale and Translate act only when Editable, update
 * Angle or the rectangle, and raise Change with the new angle and rectangle. PointInLayerRect
 * rebuilds the matrix for the given size and hit-tests the rotated quad as two triangles.
 */
using Android.Graphics;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Bitmap = Android.Graphics.Bitmap;
using Canvas = Android.Graphics.Canvas;
using RectangleF = System.Drawing.RectangleF;

namespace Quaritro.Xamarin.PhotoEditor.Widgets.entity
{
    public abstract class RectFMotionEntity : IMotionEntity
    {
        /// <summary>
        /// Reused coordinate buffers for the debug overlay; corners are stored as consecutive x,y
        /// pairs.
        /// </summary>
        readonly float [] _destPoints = new float[10];
        readonly float [] _srcPoints = new float [10];

        public event EventHandler<MotionEntityUpdateEventArgs> Change;
        public abstract float              Width             { get; }
        public abstract float              Height            { get; }
        /// <summary>
        /// Fraction of each canvas dimension the initial placement may fill.
        /// </summary>
        public          float              MaxScaleDefault   { get; set; } = 0.33f;
        /// <summary>
        /// Canvas size from the last Draw; SetScale does nothing until a Draw has set these.
        /// </summary>
        private         int?               _parentWidthSize  = null;
        private         int?               _parentHeightSize = null;
        /// <summary>
        /// Last point passed to PointInLayerRect, kept so the debug overlay can show it.
        /// </summary>
        private         PointF             _lastPointF;

        protected RectFMotionEntity()
        {
        }

        public string Id { get; } = Guid.NewGuid().ToString("D");

        public float Angle { get; set; }

        public Matrix Matrix { get; private set; } = new Matrix();

        public bool Editable { get; set; }

        public RectangleF? NormalizedRectangleF { get; set; }

        /// <summary>
        /// Derived classes that override this must keep the size recording and the matrix rebuild,
        /// since SetScale and hit-testing depend on them.
        /// </summary>
        public virtual void Draw(Canvas canvas, Paint paint)
        {
            try
            {
                _parentHeightSize = canvas.Height;
                _parentWidthSize  = canvas.Width;

                // The subclass hook runs before the matrix is rebuilt, with the same canvas size.
                PreDrawMatrix(canvas.Width, canvas.Height);
                DrawMatrix(canvas.Width, canvas.Height);

                canvas.Save();
                try
                {
                
                    // Value is safe here because DrawMatrix has just filled in a missing
                    // rectangle.
                    var translateY = NormalizedRectangleF.Value.Top  * canvas.Height;
                    var translateX = NormalizedRectangleF.Value.Left * canvas.Width;

                    canvas.Translate(translateX, translateY);
                    DrawContent(canvas, paint);
                }
                finally
                {
                    canvas.Restore();
                }
            }
            catch (ObjectDisposedException)
            {
                // If drawing hits a disposed object, a new Matrix replaces the old one and that
                // frame is skipped instead of the exception propagating.
                Matrix = new Matrix();
            }
        }

        private void DrawDebug(Canvas canvas)
        {
            drawPointInLayerRect(canvas);
        }

        protected abstract void DrawContent(Canvas canvas, Paint paint);

        protected virtual void PreDrawMatrix(int canvasWidth, int height)
        {
        }

        /// <summary>
        /// On a 1000 by 500 canvas with content 200 by 100 and a 0.33 limit, both ratios are 1.65.
        /// That gives a 330 by 165 pixel box centred at (335, 167.5), stored as (0.335, 0.335,
        /// 0.33, 0.33). Converting back gives scale factors of 330/200 and 165/100, both 1.65.
        /// </summary>
        private void DrawMatrix(float canvasWidth, float canvasHeight)
        {
            Matrix.Reset();
            
            if (NormalizedRectangleF == null)
            {
                var parentMaxScale = canvasWidth * MaxScaleDefault;
                var targetImageMaxScale = canvasHeight * MaxScaleDefault;
                var maxScaleRatio = parentMaxScale / Width;
                var maxScaleRatioY = targetImageMaxScale / Height;
                var maxScaleRatioMin = Math.Min(maxScaleRatio, maxScaleRatioY);
                var width = maxScaleRatioMin * Width;
                var height = maxScaleRatioMin * Height;
                var p1 = (canvasHeight - height) / 2.0f;
                var p2 = (canvasWidth - width) / 2.0f;
                
                NormalizedRectangleF = new RectangleF( p2 / canvasWidth, p1 / canvasHeight, width / canvasWidth, height / canvasHeight);

                // The first placement is reported so listeners learn the default rectangle.
                OnChange(new RectFMotionEntityUpdateEventArgs 
                {
                    Angle = Angle,
                    RectangleF = NormalizedRectangleF.Value
                      
                });
            }

            var aspectW = canvasWidth* NormalizedRectangleF.Value.Width;
            var aspectH = canvasHeight * NormalizedRectangleF.Value.Height;

            float scaleX = aspectW / Width;
            float scaleY = aspectH / Height;

            // Because both steps pre-concatenate, points are rotated about the content's own
            // centre first and then scaled.
            Matrix.PreScale(scaleX, scaleY);
            Matrix.PreRotate(Angle, Width * 0.5f, Height * 0.5f);
        }
        
        public void Rotate(float rotationAngle)
        {
            if (!Editable)
            {
                return;
            }

            Angle += rotationAngle;
            // C# remainder keeps the sign: 350 + 20 gives 10, and -10 - 355 gives -5.
            Angle %= 360;   
            // Reports an empty rectangle if the entity has not been placed yet.
            OnChange(new RectFMotionEntityUpdateEventArgs
            {
                Angle = Angle,
                RectangleF = NormalizedRectangleF ?? RectangleF.Empty
            });
        }

        /// <summary>
        /// A positive scale grows the rectangle and a negative one shrinks it, always about its
        /// centre. With scale 1, a 1000 by 500 canvas and content 200 by 100, both deltas are 0.2,
        /// so each edge moves 0.1 outward.
        /// </summary>
        public void SetScale(float scale)
        {
            if(Math.Abs(scale) < float.Epsilon)  return;
            if (_parentHeightSize == null || _parentWidthSize == null) return;
            if (!Editable) return;            
            if (NormalizedRectangleF == null) return;

            var normalizedRectangle = NormalizedRectangleF.Value;
            
            var relScaleW = scale /  _parentWidthSize.Value;
            var relScaleH = scale / _parentHeightSize.Value;
            
            var scaleW = relScaleW * Width;
            var scaleH = relScaleH * Height;
            
            var newRect = RectangleF.FromLTRB(
                normalizedRectangle.Left - scaleW * 0.5f,
                normalizedRectangle.Top - scaleH * 0.5f,
                normalizedRectangle.Right + scaleW * 0.5f,
                normalizedRectangle.Bottom + scaleH * 0.5f);

            // Rejects a result narrower or shorter than 0.1 of the canvas and leaves the rectangle
            // unchanged.
            if (Math.Abs(newRect.Width) < 0.1f || Math.Abs(newRect.Height) < 0.1f)
            {
                return;
            }
            
            NormalizedRectangleF = newRect;
            
            OnChange(new RectFMotionEntityUpdateEventArgs
            {
                Angle = Angle,
                RectangleF = NormalizedRectangleF.Value
            });
        }

        /// <summary>
        /// Deltas are added directly to the normalized rectangle, so they are fractions of the
        /// canvas. Nothing happens, and no event is raised, before the first placement.
        /// </summary>
        public void Translate(float deltaX, float deltaY)
        {
            if (!Editable)
            {
                return;
            }
            if (NormalizedRectangleF != null)
            {   
                var rectF = NormalizedRectangleF.Value;
                
                NormalizedRectangleF = RectangleF.FromLTRB(rectF.Left + deltaX,
                    rectF.Top + deltaY,
                    rectF.Right + deltaX,
                    rectF.Bottom + deltaY);

                OnChange(new RectFMotionEntityUpdateEventArgs
                {
                    Angle = Angle,
                    RectangleF = NormalizedRectangleF.Value
                });
            }
        }
        
        /// <summary>
        /// Debug overlay: draws the last hit-test point and the two triangles that PointInLayerRect
        /// tests, using the current Matrix.
        /// </summary>
        public void drawPointInLayerRect(Canvas canvas)
        {
            if (_lastPointF == null)
            {
                return;
            }
            
            var parentHeight = canvas.Height;
            var parentWidth = canvas.Width;
            
            var translateY = parentHeight * NormalizedRectangleF.Value.Top;
            var translateX = parentWidth * NormalizedRectangleF.Value.Left;
            
            // The point is made relative to the rectangle's top-left, the same frame that
            // DrawContent uses.
            var touchPoint = new PointF(_lastPointF.X - translateX , _lastPointF.Y - translateY);
            var p0 = new PointF();
            var p1 = new PointF();
            var p2 = new PointF();
            var p3 = new PointF();
            _srcPoints[0] = 0;
            _srcPoints[1] = 0;
            _srcPoints[2] = Width;
            _srcPoints[3] = 0;
            _srcPoints[4] = Width;
            _srcPoints[5] = Height;
            _srcPoints[6] = 0;
            _srcPoints[7] = Height;
            _srcPoints[8] = 0;
            _srcPoints[8] = 0;
            
            Matrix.MapPoints(_destPoints, _srcPoints);
            
            p0.X = _destPoints[0];
            p0.Y = _destPoints[1];
            
            p1.X = _destPoints[2];
            p1.Y = _destPoints[3];
            
            p2.X = _destPoints[4];
            p2.Y = _destPoints[5];
            
            p3.X = _destPoints[6];
            p3.Y = _destPoints[7];
            
            Paint pt = new Paint(PaintFlags.AntiAlias);
            pt.Color = global::Android.Graphics.Color.Red;
            pt.StrokeWidth = 16;
            
            Paint pt2 = new Paint(PaintFlags.AntiAlias);
            pt2.Color = global::Android.Graphics.Color.Green;
            pt2.StrokeWidth = 16;
            pt2.SetStyle(Paint.Style.Stroke);
            
            canvas.DrawPoint(touchPoint.X,touchPoint.Y, pt);
            
            // Outlines triangle p0, p1, p2; the second path outlines p0, p3, p2, and together they
            // cover the quad.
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
        /// With the default 1 by 1 size the point is in normalized units; pass the view size for
        /// pixels. NormalizedRectangleF must already be set, because it is read before DrawMatrix
        /// runs.
        /// </summary>
        public bool PointInLayerRect(PointF point, float width = 1, float height = 1)
        {
            _lastPointF = point;
            
            var top = height * NormalizedRectangleF.Value.Top;
            var left = width * NormalizedRectangleF.Value.Left;
            
            var translateY = top;
            var translateX = left;
            
            var touchPoint = new PointF(_lastPointF.X - translateX , _lastPointF.Y - translateY);
            
            // Rebuilds Matrix for the given size, which also overwrites the matrix built by the
            // last Draw.
            DrawMatrix(width, height);
            
            
            var p0 = new PointF();
            var p1 = new PointF();
            var p2 = new PointF();
            var p3 = new PointF();
            var destPoints = new float[10];
            var srcPoints  = new float[10];
            srcPoints[0]   = 0;
            srcPoints[1]   = 0;
            srcPoints[2]   = Width;
            srcPoints[3]   = 0;
            srcPoints[4]   = Width;
            srcPoints[5]   = Height;
            srcPoints[6]   = 0;
            srcPoints[7]   = Height;
            srcPoints[8]   = 0;
            srcPoints[8]   = 0;
            
            Matrix.MapPoints(destPoints, srcPoints);
            p0.X = destPoints[0];
            p0.Y = destPoints[1];
            p1.X = destPoints[2];
            p1.Y = destPoints[3];
            p2.X = destPoints[4];
            p2.Y = destPoints[5];
            p3.X = destPoints[6];
            p3.Y = destPoints[7];
            
            // Splitting the mapped quad along the p0 to p2 diagonal lets the test follow the
            // rotated outline.
            return touchPoint.PointInTriangle(p0, p1, p2) || touchPoint.PointInTriangle(p0, p3, p2);
        }

        /// <summary>
        /// Holds no resources, so there is nothing to free.
        /// </summary>
        public void Release()
        {
        }

        protected virtual void OnChange(MotionEntityUpdateEventArgs e)
        {
            Change?.Invoke(this, e);
        }
    }
    
    /// <summary>
    /// Adds the normalized rectangle to the base change data.
    /// </summary>
    public class RectFMotionEntityUpdateEventArgs : MotionEntityUpdateEventArgs
    {
        public RectangleF RectangleF { get; set; }
    }
}
