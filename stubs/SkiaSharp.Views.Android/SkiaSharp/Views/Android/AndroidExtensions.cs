// Stand-in for SkiaSharp.Views.Android on this machine: converts between Android bitmaps and SkiaSharp images, copying the pixels.
using Android.Graphics;

namespace SkiaSharp.Views.Android;

public static class AndroidExtensions
{
    public static SKImage ToSKImage(this Bitmap bitmap) => SKImage.FromBitmap(bitmap.Native);

    public static SKBitmap ToSKBitmap(this Bitmap bitmap) => bitmap.Native.Copy();

    // A new mutable ARGB_8888 bitmap.
    public static Bitmap ToBitmap(this SKImage skiaImage)
    {
        var config = Bitmap.Config.Argb8888;
        var native = new SKBitmap(new SKImageInfo(skiaImage.Width, skiaImage.Height, config.ColorType, config.AlphaType));
        skiaImage.ReadPixels(native.Info, native.GetPixels(), native.RowBytes, 0, 0);
        return new Bitmap(native, config, true);
    }

    public static Bitmap ToBitmap(this SKBitmap skiaBitmap)
    {
        using var image = SKImage.FromBitmap(skiaBitmap);
        return image.ToBitmap();
    }
}
