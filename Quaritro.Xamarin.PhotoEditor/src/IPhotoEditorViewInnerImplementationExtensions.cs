/*
 * Casts a photo editor view to its internal-implementation interface, and exposes that interface's
 * transforms manager and its two drawer factories as extension methods. This lets internal code
 * reach members that the public view interface hides.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor;

internal static class IPhotoEditorViewInnerImplementationExtensions
{
    public static IPhotoEditorViewInternalImplementation InternalImplementation(this IPhotoEditorView photoEditorView)
    {
        // The as cast yields null for a view that lacks the internal interface, and the three
        // accessors below then throw NullReferenceException.
        return photoEditorView as IPhotoEditorViewInternalImplementation;
    }

    public static PhotoEditorViewTransformsManager TransformsManager(this IPhotoEditorView photoEditorView)
    {
        return photoEditorView.InternalImplementation().TransformsManager;
    }

    public static IViewableTransformDrawerFactory DrawerFactory(this IPhotoEditorView photoEditorView)
    {
        return photoEditorView.InternalImplementation().DrawerFactory;
    }

    public static IPluginDrawerFactory PluginDrawersFactory(this IPhotoEditorView photoEditorView)
    {
        return photoEditorView.InternalImplementation().PluginDrawersFactory;
    }
}
