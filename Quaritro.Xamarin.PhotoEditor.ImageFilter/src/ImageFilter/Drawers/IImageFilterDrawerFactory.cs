/*
 * A try-style lookup that returns false when no drawer matches the given filter.
 */
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers
{
    public interface IImageFilterDrawerFactory
    {
        bool TryGetDrawerForFilter(IImageFilter filter, out IImageFilterDrawer drawer);
    }
}
