// Stand-in for the Android platform on this machine: a 3x3 transform held as a SkiaSharp matrix. Pre-operations apply before the current transform, post-operations after it.
using SkiaSharp;

namespace Android.Graphics;

public partial class Matrix : Java.Lang.Object
{
    internal SKMatrix Native { get; private set; } = SKMatrix.Identity;

    public void Reset() => Native = SKMatrix.Identity;

    public bool PreRotate(float degrees, float px, float py) => Pre(SKMatrix.CreateRotationDegrees(degrees, px, py));

    public bool PreScale(float sx, float sy) => Pre(SKMatrix.CreateScale(sx, sy));

    public bool PostRotate(float degrees) => Post(SKMatrix.CreateRotationDegrees(degrees));

    public bool PostRotate(float degrees, float px, float py) => Post(SKMatrix.CreateRotationDegrees(degrees, px, py));

    public bool PostScale(float sx, float sy) => Post(SKMatrix.CreateScale(sx, sy));

    public bool PostTranslate(float dx, float dy) => Post(SKMatrix.CreateTranslation(dx, dy));

    // Maps src.Length / 2 points (x, y pairs) into dst.
    public void MapPoints(float[] dst, float[] src)
    {
        for (var i = 0; i + 1 < src.Length; i += 2)
        {
            var point = Native.MapPoint(src[i], src[i + 1]);
            dst[i] = point.X;
            dst[i + 1] = point.Y;
        }
    }

    private bool Pre(SKMatrix matrix)
    {
        Native = Native.PreConcat(matrix);
        return true;
    }

    private bool Post(SKMatrix matrix)
    {
        Native = Native.PostConcat(matrix);
        return true;
    }
}
