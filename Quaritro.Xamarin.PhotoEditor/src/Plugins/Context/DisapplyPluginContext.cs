/*
 * Context passed to a plugin when it is removed. It carries, as SavedData, the object the plugin's
 * apply step returned so the matching teardown can use it.
 */
namespace Quaritro.Xamarin.PhotoEditor.Plugins.Context
{
    public class DisapplyPluginContext<TPhotoEditorView, TPlugin, TSavedData> : PluginContext<TPhotoEditorView, TPlugin>
        where TPhotoEditorView : class, IPhotoEditorView
        where TPlugin : class, IPlugin
        where TSavedData : class
    {        
        public TSavedData SavedData { get; set; }
    }

    public class DisapplyPluginContext : DisapplyPluginContext<IPhotoEditorView, IPlugin, object>
    {
    }
}
