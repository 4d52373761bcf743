// Stand-in for the Android platform on this machine: decodes JPEG, PNG, WebP... into ARGB_8888 bitmaps with SkiaSharp; null when the data cannot be decoded, or when only the image's size is asked for (the options' out size tells it).
using SkiaSharp;

namespace Android.Graphics;

public class BitmapFactory : Java.Lang.Object
{
    public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);

    public static Bitmap DecodeFile(string pathName, Options opts)
    {
        if (!System.IO.File.Exists(pathName))
        {
            return null;
        }

        using var stream = System.IO.File.OpenRead(pathName);
        return DecodeStream(stream, null, opts);
    }

    public static Bitmap DecodeStream(Stream @is) => DecodeStream(@is, null, null);

    // outPadding is for nine-patch images, which the app does not decode; it is left as it is.
    public static Bitmap DecodeStream(Stream @is, Rect outPadding, Options opts)
    {
        if (@is == null)
        {
            return null;
        }

        using var data = SKData.Create(@is);
        using var codec = data == null ? null : SKCodec.Create(data);
        if (codec == null)
        {
            return null;
        }

        if (opts is { InJustDecodeBounds: true })
        {
            opts.OutWidth = codec.Info.Width;
            opts.OutHeight = codec.Info.Height;
            return null;
        }

        var config = Bitmap.Config.Argb8888;
        var native = SKBitmap.Decode(codec, new SKImageInfo(codec.Info.Width, codec.Info.Height, config.ColorType, config.AlphaType));
        if (native == null)
        {
            return null;
        }

        // The sample size is rounded down to a power of 2; the image shrinks by it in each direction.
        var sampleSize = 1;
        while (sampleSize * 2 <= (opts?.InSampleSize ?? 1))
        {
            sampleSize *= 2;
        }

        if (sampleSize > 1)
        {
            var info = native.Info.WithSize(System.Math.Max(1, native.Width / sampleSize), System.Math.Max(1, native.Height / sampleSize));
            var sampled = native.Resize(info, new SKSamplingOptions(SKFilterMode.Linear));
            native.Dispose();
            native = sampled;
        }

        if (opts != null)
        {
            opts.OutWidth = native.Width;
            opts.OutHeight = native.Height;
        }

        return new Bitmap(native, config, opts?.InMutable ?? false);
    }

    // The decoding runs on the thread pool.
    public static Task<Bitmap> DecodeFileAsync(string pathName, Options opts) => Task.Run(() => DecodeFile(pathName, opts));

    public static Task<Bitmap> DecodeStreamAsync(Stream @is, Rect outPadding, Options opts) => Task.Run(() => DecodeStream(@is, outPadding, opts));

    public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        => DecodeStream(new MemoryStream(data, offset, length), null, null);

    public class Options : Java.Lang.Object
    {
        public int InSampleSize { get; set; }

        public bool InMutable { get; set; }

        // Only the image's size is read: the decoding gives no bitmap.
        public bool InJustDecodeBounds { get; set; }

        // The size of the image read, or of the bitmap decoded (after sampling).
        public int OutWidth { get; set; }

        public int OutHeight { get; set; }
    }
}
