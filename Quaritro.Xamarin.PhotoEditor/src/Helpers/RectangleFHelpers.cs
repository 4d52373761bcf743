/*
 * Maps rectangles through a 2D affine matrix and finds their centre as a Vector2 for
 * System.Numerics math.
 */
using System.Drawing;
using System.Numerics;

namespace Quaritro.Xamarin.PhotoEditor.Helpers;

public static class RectangleFHelpers
{
    /// <summary>
    /// Only two opposite corners go through the matrix; the result starts at the transformed
    /// Location, and its size is PointFHelpers.Subtract of the two mapped corners.
    /// </summary>
    public static RectangleF Transform(this RectangleF rectangle, Matrix3x2 matrix)
    {
        // Rotate left top and right bottom
        var rotatedLeftTop = PointFHelpers.Transform(new PointF(rectangle.Right, rectangle.Bottom), matrix);
        var rotatedRightBottom = PointFHelpers.Transform(rectangle.Location, matrix);

        // Calculate new rect size
        var rotatedSize = PointFHelpers.Subtract(rotatedLeftTop, rotatedRightBottom);

        return new RectangleF(rotatedRightBottom, new SizeF(rotatedSize));
    }

    public static Vector2 CenterV2(this RectangleF rectangleF)
    {
        var halfWidth = rectangleF.Width * 0.5f;
        var halfHeight = rectangleF.Height * 0.5f;
        // For Left 10, Top 20, Width 100, Height 50, the centre is (60, 45).
        var centerX = rectangleF.Left + halfWidth;
        var centerY = rectangleF.Top + halfHeight;

        return new Vector2(centerX, centerY);
    }

}
