/*
 * Finds the midpoint of a RectangleF by adding half its width and height to its left and top
 * edges; each helper is inlined and skipped when stepping in the debugger.
 */
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Quaritro.Xamarin.PhotoEditor.Helpers;

public static class RectangleExtensions
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DebuggerStepThrough]
    public static float CenterX(this RectangleF rectangleF)
    {
        // For Left 10 and Width 100, this gives 50 + 10 = 60.
        var midX = rectangleF.Width / 2;
        return midX + rectangleF.Left;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DebuggerStepThrough]
    public static float CenterY(this RectangleF rectangleF)
    {
        var midY = rectangleF.Height / 2;
        return midY + rectangleF.Top;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DebuggerStepThrough]
    public static PointF Center(this RectangleF rectangleF)
    {
        return new PointF(rectangleF.CenterX(), rectangleF.CenterY());
    }
}
