// Stand-in for AndroidX on this machine: the EXIF attributes of an image; the orientation, read from the image by SkiaSharp's codec.
using SkiaSharp;

namespace AndroidX.ExifInterface.Media;

public class ExifInterface : Java.Lang.Object
{
    public const string TagOrientation = "Orientation";

    private readonly Dictionary<string, int> attributes = new();

    // Reads the image from the stream's position; an image SkiaSharp cannot decode has no attributes.
    public ExifInterface(Stream inputStream)
    {
        using var copy = new MemoryStream();
        inputStream.CopyTo(copy);
        using var data = SKData.CreateCopy(copy.ToArray());
        using var codec = SKCodec.Create(data);
        if (codec != null)
        {
            // SkiaSharp's origins carry EXIF's orientation values (1 normal, 3 rotated 180, 6 rotated 90, 8 rotated 270...).
            attributes[TagOrientation] = (int)codec.EncodedOrigin;
        }
    }

    public int GetAttributeInt(string tag, int defaultValue) => attributes.TryGetValue(tag, out var value) ? value : defaultValue;
}
