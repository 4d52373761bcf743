/*
 * How FileImageSourceJsonConverterBase writes images: the JPEG quality, the file name given to an
 * image that has no file yet, and whether paths under the base folder are stored relative to it.
 */
using Quaritro.Xamarin.PhotoEditor.Image;

namespace Quaritro.Xamarin.PhotoEditor.Serialization;

public class FileImageSourceJsonConverterOptions
{
    public bool RelativePaths { get; set; }

    public int JpegQuality { get; set; } = 100;

    public Func<IImageSource, string> FileNameProvider { get; set; } = _ => $"{Guid.NewGuid():D}.jpg";
}
