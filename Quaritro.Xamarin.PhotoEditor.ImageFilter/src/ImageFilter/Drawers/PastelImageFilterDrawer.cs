using Quaritro.Xamarin.PhotoEditor.Platforms.Android.ImageFilter.Drawers;
using SkiaSharp;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;

/// <summary>
/// Drawer using a GPU filter to render pastel color effect
/// </summary>
public class PastelImageFilterDrawer : ImageFilterDrawer
{
    /// <inheritdoc/>
    protected override SKImageFilter CreateGPUFilter(IImageFilter filter)
    {
        return new PastelImageFilterDrawerShared().CreateFilter(filter);
    }
}
