/*
 * Checks the filter is a grayscale filter, then wraps a weighted-average color matrix in a Skia
 * image filter.
 */
namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;

internal class GrayscaleImageFilterDrawerShared : IImageFilterDrawerShared
{
    public SKImageFilter CreateFilter(IImageFilter filter)
    {
        if (filter is not IGrayscaleImageFilter)
            throw new ArgumentException($"{nameof(filter)} should be of type {nameof(IGrayscaleImageFilter)}", nameof(filter));
        // Each color output is 0.3R + 0.59G + 0.11B, and the weights sum to 1, so white stays
        // white and pure red becomes grey 0.3.
        var matrix = new float[]
        {
            0.3f,0.59f,0.11f,0, 0,
            0.3f,0.59f,0.11f,0, 0,
            0.3f,0.59f,0.11f,0, 0,
            0,  0,  0,  1, 0, 
        };

        return SKImageFilter.CreateColorFilter(SKColorFilter.CreateColorMatrix(matrix));
    }
}
