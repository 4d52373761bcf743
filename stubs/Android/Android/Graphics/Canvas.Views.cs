// Stand-in for the Android platform on this machine: rectangles drawn with a paint (filled or stroked, as the paint's style says).
using SkiaSharp;

namespace Android.Graphics;

public partial class Canvas
{
    public void DrawRect(float left, float top, float right, float bottom, Paint paint) => Native.DrawRect(new SKRect(left, top, right, bottom), paint.Native);
}
