using Quaritro.Xamarin.PhotoEditor.Platforms.Android.ImageFilter.Drawers;
using SkiaSharp;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;

/// <summary>
/// Drawer using a GPU filter to render vintage color effect
/// </summary>
public class VintageImageFilterDrawer : ImageFilterDrawer
{
    /// <inheritdoc/>
    protected override SKImageFilter CreateGPUFilter(IImageFilter filter)
    {
        return new VintageImageFilterDrawerShared().CreateFilter(filter);
    }
}
