/*
 * Supplies the default drawer for each kind of viewable transform by overriding the hooks of
 * ViewableTransformDrawerFactoryBase. Every hook builds a new drawer, so this factory never hands
 * out the same drawer instance twice.
 */
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers;

/// <summary>
/// A factory that creates drawers for default view transforms
/// </summary>
public class ViewableTransformDrawerFactory
    : ViewableTransformDrawerFactoryBase
{
    protected override IViewableTransformDrawer ColorOverlayDrawer()
        => new ColorTransformDrawer();

    /// <summary>
    /// ImageOverlayDrawer and DrawImageOverlay both produce ImageOverlayTransformDrawer, while
    /// DrawImage produces DrawImageTransformDrawer.
    /// </summary>
    protected override IViewableTransformDrawer ImageOverlayDrawer()
        => new ImageOverlayTransformDrawer();

    protected override IViewableTransformDrawer RotateDrawer()
        => new RotateTransformDrawer();

    protected override IViewableTransformDrawer CropDrawer()
        => new CropTransformDrawer();

    protected override IViewableTransformDrawer LayoutDrawer()
        => new LayoutTransformDrawer();

    protected override IViewableTransformDrawer CropRotateDrawer()
        => new CropRotateTransformDrawer();

    protected override IViewableTransformDrawer TextDrawer()
        => new DrawTextTransformDrawer();

    protected override IViewableTransformDrawer DrawImage()
        => new DrawImageTransformDrawer();

    protected override IViewableTransformDrawer DrawImageOverlay()
        => new ImageOverlayTransformDrawer();
}
