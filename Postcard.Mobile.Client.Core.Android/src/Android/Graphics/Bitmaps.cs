/*
 * Creates a bitmap of the given size filled with a single color.
 */
using System.Drawing;

namespace Android.Graphics;

public static class Bitmaps
{
    public static Bitmap WithColor(Size size, Color color)
    {
        var bitmap = Bitmap.CreateBitmap(size.Width, size.Height, Bitmap.Config.Argb8888);
        // Disposed on return; the caller owns the bitmap.
        using var canvas = new Canvas(bitmap);
        
        canvas.DrawColor(color);
        return bitmap;
    }
}
