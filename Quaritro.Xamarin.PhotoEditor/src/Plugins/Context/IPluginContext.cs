/*
 * Pairs a plugin with the editor view it acts on; both type parameters must be reference types.
 */
namespace Quaritro.Xamarin.PhotoEditor.Plugins.Context
{
    public interface IPluginContext<TPhotoEditorView, TPlugin>
        where TPhotoEditorView : class, IPhotoEditorView
        where TPlugin : class, IPlugin
    {
        TPlugin Plugin { get; set; }

        TPhotoEditorView PhotoEditorView { get; set; }
    }
}
