// Stand-in for the Android platform on this machine: draws into a mutable bitmap through a SkiaSharp canvas.
using SkiaSharp;

namespace Android.Graphics;

public partial class Canvas : Java.Lang.Object
{
    public Canvas(Bitmap bitmap)
    {
        if (!bitmap.IsMutable)
        {
            throw new Java.Lang.IllegalStateException("Immutable bitmap passed to Canvas constructor");
        }

        Native = new SKCanvas(bitmap.Native);
        Width = bitmap.Width;
        Height = bitmap.Height;
    }

    // A view's canvas in a frame: it draws on its window's, and its size is the view's (as a hardware-accelerated view's canvas is).
    internal Canvas(Canvas window, int width, int height)
    {
        Native = window.Native;
        Width = width;
        Height = height;
    }

    internal SKCanvas Native { get; }

    public int Width { get; }

    public int Height { get; }

    public int Save() => Native.Save();

    public void Restore() => Native.Restore();

    public void Translate(float dx, float dy) => Native.Translate(dx, dy);

    public void Rotate(float degrees) => Native.RotateDegrees(degrees);

    public void Rotate(float degrees, float px, float py) => Native.RotateDegrees(degrees, px, py);

    public void Scale(float sx, float sy) => Native.Scale(sx, sy);

    public void DrawColor(Color color) => Native.DrawColor(new SKColor((uint)color.ToArgb()), SKBlendMode.SrcOver);

    public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        => Draw(bitmap, SKRect.Create(bitmap.Width, bitmap.Height), SKRect.Create(left, top, bitmap.Width, bitmap.Height), paint);

    public void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint)
    {
        Native.Save();
        Native.Concat(matrix.Native);
        DrawBitmap(bitmap, 0, 0, paint);
        Native.Restore();
    }

    // Draws the src part of bitmap (all of it when src is null) scaled into dst.
    public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint)
        => Draw(bitmap, src?.ToSKRect() ?? SKRect.Create(bitmap.Width, bitmap.Height), dst.ToSKRect(), paint);

    public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint)
        => Draw(bitmap, src?.ToSKRect() ?? SKRect.Create(bitmap.Width, bitmap.Height), dst.ToSKRect(), paint);

    // Draws text with its left end at x and its baseline at y.
    public void DrawText(string text, float x, float y, Paint paint) => Native.DrawText(text, x, y, paint.Font, paint.Native);

    public void DrawCircle(float cx, float cy, float radius, Paint paint) => Native.DrawCircle(cx, cy, radius, paint.Native);

    public void DrawPoint(float x, float y, Paint paint) => Native.DrawPoint(x, y, paint.Native);

    public void DrawPath(Path path, Paint paint) => Native.DrawPath(path.Native, paint.Native);

    private void Draw(Bitmap bitmap, SKRect source, SKRect dest, Paint paint)
        => bitmap.DrawTo(Native, source, dest, paint?.Sampling ?? default, paint?.Native);

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Native.Dispose();
        }

        base.Dispose(disposing);
    }
}
