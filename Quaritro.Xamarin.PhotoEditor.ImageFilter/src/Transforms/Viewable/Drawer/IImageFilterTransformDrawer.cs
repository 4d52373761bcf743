/*
 * A viewable transform drawer that also exposes a factory for looking up the drawer that matches a
 * filter.
 */
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using SkiaSharp;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawer
{
    public interface IImageFilterTransformDrawer : IViewableTransformDrawer
    {
        IImageFilterDrawerFactory DrawerFactory { get; }
    }
}
