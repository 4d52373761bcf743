/*
 * Exposes the concrete transforms manager and the two drawer factories that a view uses to render
 * its transforms and plugins.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor
{
    public interface IPhotoEditorViewInternalImplementation
    {
        PhotoEditorViewTransformsManager TransformsManager { get; }

        IViewableTransformDrawerFactory DrawerFactory { get; }

        IPluginDrawerFactory PluginDrawersFactory { get; }

    }
}
