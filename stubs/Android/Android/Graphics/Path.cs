// Stand-in for the Android platform on this machine: a drawing path held as a SkiaSharp path.
using SkiaSharp;

namespace Android.Graphics;

public class Path : Java.Lang.Object
{
    internal SKPath Native { get; } = new();

    public void MoveTo(float x, float y) => Native.MoveTo(x, y);

    public void LineTo(float x, float y) => Native.LineTo(x, y);

    public void Close() => Native.Close();

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Native.Dispose();
        }

        base.Dispose(disposing);
    }
}
