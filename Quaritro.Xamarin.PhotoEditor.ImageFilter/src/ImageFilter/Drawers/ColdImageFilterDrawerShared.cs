/*
 * Checks the filter is a cold filter, then wraps a fixed color matrix in a Skia image filter.
 */
namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;

internal class ColdImageFilterDrawerShared : IImageFilterDrawerShared
{
    public SKImageFilter CreateFilter(IImageFilter filter)
    {
        if (filter is not IColdImageFilter)
            throw new ArgumentException($"{nameof(filter)} should be of type {nameof(IColdImageFilter)}", nameof(filter));
        // Red is scaled by 0.9 and blue gains part of red and green, so grey 0.5 becomes R 0.45, G
        // 0.5, B 0.7.
        var matrix = new float[]
        {
            0.9f,   0f,     0f,     0f, 0f,  /* Red   */
            0f,     1,      0f,     0f, 0f,  /* Green */
            0.1f,   0.2f,   1.1f,   0f, 0f,  /* Blue  */
            0f,     0f,     0f,     1f, 0f,  /* Alpha */
        };
        return SKImageFilter.CreateColorFilter(SKColorFilter.CreateColorMatrix(matrix));
    }
}
