// Stand-in for the Android platform on this machine: a rectangle with int edges.
using SkiaSharp;

namespace Android.Graphics;

public partial class Rect : Java.Lang.Object
{
    public Rect(int left, int top, int right, int bottom)
    {
        Left = left;
        Top = top;
        Right = right;
        Bottom = bottom;
    }

    public int Left { get; set; }

    public int Top { get; set; }

    public int Right { get; set; }

    public int Bottom { get; set; }

    public int Width() => Right - Left;

    public int Height() => Bottom - Top;

    internal SKRect ToSKRect() => new(Left, Top, Right, Bottom);
}
