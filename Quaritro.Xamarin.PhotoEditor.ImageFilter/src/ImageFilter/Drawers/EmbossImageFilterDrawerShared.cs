/*
 * Checks the filter is an emboss filter, then builds a 3x3 convolution Skia image filter centred
 * on each pixel.
 */
namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;

internal class EmbossImageFilterDrawerShared : IImageFilterDrawerShared
{
    public SKImageFilter CreateFilter(IImageFilter filter)
    {
        if (filter is not IEmbossImageFilter)
            throw new ArgumentException($"{nameof(filter)} should be of type {nameof(IEmbossImageFilter)}", nameof(filter));
        // The weights sum to 1, so a flat area keeps its value plus the bias of 128, while
        // diagonal edges come out brighter or darker.
        float[] array = [-2, -1, 0, -1, 1, 1, 0, 1, 2];
        return SKImageFilter.CreateMatrixConvolution(new SKSizeI(3, 3), array, 1, 128, new SKPointI(1, 1), SKShaderTileMode.Clamp, false);
    }
}
