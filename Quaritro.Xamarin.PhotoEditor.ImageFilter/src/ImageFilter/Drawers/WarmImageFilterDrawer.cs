using Quaritro.Xamarin.PhotoEditor.Platforms.Android.ImageFilter.Drawers;
using SkiaSharp;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;

/// <summary>
/// Drawer using a GPU filter to render warm color effect
/// </summary>
public class WarmImageFilterDrawer : ImageFilterDrawer
{
    /// <inheritdoc/>
    protected override SKImageFilter CreateGPUFilter(IImageFilter filter)
    {
        return new WarmImageFilterDrawerShared().CreateFilter(filter);
    }
}
