using Quaritro.Xamarin.PhotoEditor.Platforms.Android.ImageFilter.Drawers;
using SkiaSharp;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;

/// <summary>
/// Drawer using a GPU filter to render monochrome effect
/// </summary>
public class MonochromeImageFilterDrawer : ImageFilterDrawer
{
    /// <inheritdoc/>
    protected override SKImageFilter CreateGPUFilter(IImageFilter filter)
    {
        return new MonochromeImageFilterDrawerShared().CreateFilter(filter);
    }
}
