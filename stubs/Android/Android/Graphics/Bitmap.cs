// Stand-in for the Android platform on this machine: a bitmap whose pixels live in a SkiaSharp bitmap.
using SkiaSharp;

namespace Android.Graphics;

public sealed partial class Bitmap : Java.Lang.Object
{
    private readonly Config config;
    private SKBitmap native;
    private bool disposed;

    internal Bitmap(SKBitmap native, Config config, bool isMutable)
    {
        this.native = native;
        this.config = config;
        IsMutable = isMutable;
        Width = native.Width;
        Height = native.Height;
    }

    // The pixels; using them after Dispose or Recycle fails, as on Android.
    internal SKBitmap Native
    {
        get
        {
            ObjectDisposedException.ThrowIf(disposed, this);
            return native ?? throw new Java.Lang.IllegalStateException("Can't use a recycled bitmap");
        }
    }

    public int Width { get; }

    public int Height { get; }

    public bool IsMutable { get; }

    public bool IsRecycled
    {
        get
        {
            ObjectDisposedException.ThrowIf(disposed, this);
            return native == null;
        }
    }

    public Config GetConfig() => config;

    // A new mutable bitmap, fully transparent.
    public static Bitmap CreateBitmap(int width, int height, Config config)
    {
        if (width <= 0 || height <= 0)
        {
            throw new Java.Lang.IllegalArgumentException("width and height must be > 0");
        }

        var native = new SKBitmap(new SKImageInfo(width, height, config.ColorType, config.AlphaType));
        native.Erase(SKColors.Transparent);
        return new Bitmap(native, config, true);
    }

    public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height)
        => CreateBitmap(source, x, y, width, height, null, false);

    // An immutable bitmap of the source's (x, y, width, height) part, transformed by m; it is as large as the transformed part's bounds.
    public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
    {
        if (x < 0 || y < 0 || x + width > source.Width || y + height > source.Height)
        {
            throw new Java.Lang.IllegalArgumentException("x + width must be <= bitmap.width() and y + height must be <= bitmap.height()");
        }

        // This stub always makes a new bitmap, while Android returns the source itself when it is
        // immutable, the part is the whole bitmap and m is null or identity.
        var matrix = m?.Native ?? SKMatrix.Identity;
        var bounds = matrix.MapRect(SKRect.Create(width, height));
        var info = new SKImageInfo((int)System.Math.Round(bounds.Width), (int)System.Math.Round(bounds.Height), source.config.ColorType, source.config.AlphaType);
        var native = new SKBitmap(info);
        native.Erase(SKColors.Transparent);
        using (var canvas = new SKCanvas(native))
        {
            canvas.Translate(-bounds.Left, -bounds.Top);
            canvas.Concat(matrix);
            var sampling = filter ? new SKSamplingOptions(SKFilterMode.Linear) : default;
            source.DrawTo(canvas, SKRect.Create(x, y, width, height), SKRect.Create(width, height), sampling, null);
        }

        return new Bitmap(native, source.config, false);
    }

    public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
    {
        var matrix = new Matrix();
        matrix.PostScale((float)dstWidth / src.Width, (float)dstHeight / src.Height);
        return CreateBitmap(src, 0, 0, src.Width, src.Height, matrix, filter);
    }

    public Bitmap Copy(Config config, bool isMutable)
    {
        var copy = Native.Copy(config.ColorType);
        return copy == null ? null : new Bitmap(copy, config, isMutable);
    }

    // Writes the bitmap encoded as format (quality 0-100, used by JPEG) to stream.
    public bool Compress(CompressFormat format, int quality, Stream stream) => Native.Encode(stream, format.Native, quality);

    /// <summary>
    /// This stub does not check mutability, while Android throws IllegalStateException when erasing
    /// an immutable bitmap.
    /// </summary>
    public void EraseColor(int color) => Native.Erase(new SKColor((uint)color));

    // The colours (ARGB) of a rectangle of the bitmap, a row of stride colours at a time from offset.
    public void GetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
    {
        // This stub does not check the rectangle or the stride, while Android throws
        // IllegalArgumentException when x + width or y + height falls outside the bitmap or stride
        // is smaller than width.
        for (var row = 0; row < height; row++)
        {
            for (var column = 0; column < width; column++)
            {
                pixels[offset + row * stride + column] = (int)(uint)Native.GetPixel(x + column, y + row);
            }
        }
    }

    // Frees the pixels; the bitmap can no longer be drawn or copied.
    public void Recycle()
    {
        native?.Dispose();
        native = null;
    }

    internal void DrawTo(SKCanvas canvas, SKRect source, SKRect dest, SKSamplingOptions sampling, SKPaint paint)
    {
        using var image = SKImage.FromPixels(Native.PeekPixels());
        canvas.DrawImage(image, source, dest, sampling, paint);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            native?.Dispose();
            native = null;
        }

        disposed = true;
        base.Dispose(disposing);
    }

    public sealed class Config : Java.Lang.Object
    {
        private Config(SKColorType colorType, SKAlphaType alphaType)
        {
            ColorType = colorType;
            AlphaType = alphaType;
        }

        internal SKColorType ColorType { get; }

        internal SKAlphaType AlphaType { get; }

        public static Config Argb8888 { get; } = new(SKColorType.Rgba8888, SKAlphaType.Premul);
    }

    public sealed class CompressFormat : Java.Lang.Object
    {
        private CompressFormat(SKEncodedImageFormat native)
        {
            Native = native;
        }

        internal SKEncodedImageFormat Native { get; }

        public static CompressFormat Jpeg { get; } = new(SKEncodedImageFormat.Jpeg);

        public static CompressFormat Png { get; } = new(SKEncodedImageFormat.Png);
    }
}
