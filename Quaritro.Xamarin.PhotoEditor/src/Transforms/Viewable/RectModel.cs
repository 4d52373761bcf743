/*
 * Mutable, cloneable holder for a RectangleF with read-only edge accessors; layout items use it
 * for their normalized positions.
 */
using System.Drawing;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable
{
    public class RectModel : ICloneable
    {
        #region Constructors
        public RectModel()
        {
        }

        public RectModel(RectangleF rectangleF)
        {
            RectangleF = rectangleF;
        }

        public RectModel(float l, float t, float r, float b)
        {
            // Takes edges, not a size: (0.1, 0.2, 0.6, 0.9) gives X 0.1, Y 0.2, width 0.5 and
            // height 0.7.
            RectangleF = RectangleF.FromLTRB(l, t, r, b);
        }

        protected RectModel(RectModel rectModel)
        {
            RectangleF rect = rectModel.RectangleF;
            // Rebuilt from the four edges, so the new instance holds the same rectangle.
            RectangleF = RectangleF.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }
        #endregion

        #region Public Properties

        public RectangleF RectangleF { get; set; }

        public float Left => RectangleF.Left;

        public float Top => RectangleF.Top;

        public float Right => RectangleF.Right;

        public float Bottom => RectangleF.Bottom;

        #endregion

        public override string ToString()
            => $"[Rect: Left={Left}, Top={Top}, Right={Right}, Bottom={Bottom}]";

        #region ICloneable Implementation

        public Object Clone()
            => new RectModel(this);

        #endregion
    }
}
