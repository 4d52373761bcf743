/*
 * Converts points between System.Drawing and Android types and tests whether a point lies inside a
 * triangle. PointInTriangle takes the sign of a cross product for each edge and calls the point
 * inside when all three signs agree, which works for either winding order of the vertices.
 */
using System.Drawing;
using System.Numerics;

namespace Quaritro.Xamarin.PhotoEditor.Helpers
{
    public static class PointExtensions
    {
        public static global::Android.Graphics.PointF ToAndroidPointF(this PointF pointF)
        {
            return new global::Android.Graphics.PointF(pointF.X, pointF.Y);
        }

        public static PointF ToSystemDrawingPointF(this global::Android.Graphics.PointF pointF)
        {
            return new PointF(pointF.X, pointF.Y);
        }


        /// <summary>
        /// Determine whether a given point lies within a triangle.
        /// </summary>
        /// <remarks>
        /// Uses <see cref="CrossProduct(global::Android.Graphics.PointF, global::Android.Graphics.PointF, global::Android.Graphics.PointF)"/>
        /// </remarks>
        public static bool PointInTriangle(this global::Android.Graphics.PointF pt, global::Android.Graphics.PointF v1, global::Android.Graphics.PointF v2,
          global::Android.Graphics.PointF v3)
        {
            // A zero result counts as not negative, so a point exactly on an edge is inside for
            // one winding order and outside for the other. Example: triangle (0,0), (10,0), (0,10)
            // and point (1,1) give 10, 90 and 10; all are positive, so the point is inside.
            bool CP1sigma = CrossProduct(pt, v1, v2) < 0;
            bool CP2sigma = CrossProduct(pt, v2, v3) < 0;
            bool CP3sigma = CrossProduct(pt, v3, v1) < 0;

            return CP1sigma == CP2sigma && CP2sigma == CP3sigma;
        }

        /// <summary>
        /// Calculate cross product value.
        /// </summary>
        /// <returns>cross product value.</returns>
        /// <remarks>
        /// Simple wrapper func around <see cref="CrossProduct(float, float, float, float, float, float)"/>
        /// </remarks>
        static float CrossProduct(this global::Android.Graphics.PointF a, global::Android.Graphics.PointF b, global::Android.Graphics.PointF c)
        {
            return CrossProduct(a.X, a.Y, b.X, b.Y, c.X, c.Y);
        }


        /// <summary>
        /// Determines where a given pointF, lies on a line or a curve of a triangle.
        /// </summary>
        /// <returns>how point lies on a curve/line</returns>
        static float CrossProduct(float ax, float ay, float bx, float by, float cx, float cy)
        {
            // Cross product of (a - c) and (b - c). Its sign tells on which side of the line
            // through b and c the point a lies, and it is zero when the three points are
            // collinear.
            return (ax - cx) * (by - cy) - (bx - cx) * (ay - cy);
        }
    }
}
