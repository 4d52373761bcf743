using Quaritro.Xamarin.PhotoEditor.Platforms.Android.ImageFilter.Drawers;
using SkiaSharp;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;

/// <summary>
/// Drawer using a GPU filter to invert color of an image
/// </summary>
public class ColorInvertImageFilterDrawer : ImageFilterDrawer
{
    /// <inheritdoc/>
    protected override SKImageFilter CreateGPUFilter(IImageFilter filter)
    {
        return new ColorInvertImageFilterDrawerShared().CreateFilter(filter);
    }
}
