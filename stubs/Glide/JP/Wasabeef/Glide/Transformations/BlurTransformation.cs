// Stand-in for Glide Transformations on this machine: blurs a bitmap: shrunk by the sampling factor, then a Gaussian blur of the radius (sigma 0.4 radius + 0.6, as Android's blur script), drawn with SkiaSharp.
using Android.Graphics;
using Bumptech.Glide.Load.Resource.Bitmap;
using SkiaSharp;

namespace JP.Wasabeef.Glide.Transformations;

public class BlurTransformation : BitmapTransformation
{
    private readonly int radius;
    private readonly int sampling;

    public BlurTransformation(int radius, int sampling)
    {
        this.radius = radius;
        this.sampling = sampling;
    }

    internal override Bitmap Transform(Bitmap toTransform, int outWidth, int outHeight)
    {
        using var scaled = Bitmap.CreateScaledBitmap(toTransform, System.Math.Max(1, toTransform.Width / sampling), System.Math.Max(1, toTransform.Height / sampling), true);

        // The stand-in's bitmap keeps its SkiaSharp pixels to itself: they go across as PNG.
        using var png = new MemoryStream();
        scaled.Compress(Bitmap.CompressFormat.Png, 100, png);
        using var source = SKBitmap.Decode(png.ToArray());
        using var blurred = new SKBitmap(source.Info);
        using (var canvas = new SKCanvas(blurred))
        using (var paint = new SKPaint { ImageFilter = SKImageFilter.CreateBlur(0.4f * radius + 0.6f, 0.4f * radius + 0.6f, SKShaderTileMode.Clamp) })
        {
            canvas.Clear(SKColors.Transparent);
            canvas.DrawBitmap(source, 0, 0, paint);
        }

        using var encoded = blurred.Encode(SKEncodedImageFormat.Png, 100);
        var bytes = encoded.ToArray();
        return BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
    }
}
