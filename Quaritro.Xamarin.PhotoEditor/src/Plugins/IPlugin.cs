/*
 * A feature attached to an editor view; it applies through an apply context, returning an untyped
 * result, and is removed through a disapply context.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;

namespace Quaritro.Xamarin.PhotoEditor.Plugins
{
    public interface IPlugin
    {
        string Title { get; }

        string Description { get; }

        object ApplyOnPhotoEditorView(ApplyPluginContext context);

        void DisapplyOnPhotoEditorView(DisapplyPluginContext context);

    }
}
