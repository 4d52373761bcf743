/*
 * Point math on System.Drawing.PointF. Transform applies a Matrix3x2, including its translation,
 * through Vector2.Transform, and Subtract gives the component-wise difference, which is the vector
 * from pointb to point.
 */
using System.Drawing;
using System.Numerics;

namespace Quaritro.Xamarin.PhotoEditor.Helpers
{
    public static class PointFHelpers
    {
        public static PointF Transform(PointF position, Matrix3x2 matrix)
        {
            var transformed = Vector2.Transform(new Vector2(position.X, position.Y), matrix);
            return new PointF(transformed.X, transformed.Y);
        }

        public static PointF Subtract(PointF point, PointF pointb)
        {
            return new PointF(point.X - pointb.X, point.Y - pointb.Y);
        }
    }
}
