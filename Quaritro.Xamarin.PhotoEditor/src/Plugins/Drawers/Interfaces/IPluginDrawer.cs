/*
 * Draws a plugin onto an editor view and removes it again; applying returns an untyped result.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;

namespace Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces
{
    public interface IPluginDrawer
    {
        object ApplyOnPhotoEditorView(ApplyPluginContext context);
        void DisapplyOnPhotoEditorView(DisapplyPluginContext context);
    }

}
