/*
 * Checks the filter is a color invert filter, then wraps a fixed inverting color matrix in a Skia
 * image filter.
 */
namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;

internal class ColorInvertImageFilterDrawerShared : IImageFilterDrawerShared
{
    public SKImageFilter CreateFilter(IImageFilter filter)
    {
        if (filter is not IColorInvertImageFilter)
            throw new ArgumentException($"{nameof(filter)} should be of type {nameof(IColorInvertImageFilter)}", nameof(filter));
        // Each color output is its input negated plus an offset of 1, so 0.2 becomes 0.8 on a 0 to
        // 1 scale, while alpha passes through unchanged.
        var matrix = new float[]
        {
            -1,    0,    0, 0, 1, /* Red   */
            0,    -1,    0, 0, 1, /* Green */
            0,     0,    -1, 0, 1, /* Blue  */
            0,     0,    0, 1, 0, /* Alpha */
        };
        return SKImageFilter.CreateColorFilter(SKColorFilter.CreateColorMatrix(matrix));
    }
}
