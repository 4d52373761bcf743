/*
 * Generic and non-generic context types passed to a plugin when it is applied; they add nothing to
 * the plugin and view from PluginContext.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins;

namespace Quaritro.Xamarin.PhotoEditor.Plugins.Context
{
    public class ApplyPluginContext<TPhotoEditorView, TPlugin> : PluginContext<TPhotoEditorView, TPlugin>
        where TPhotoEditorView : class, IPhotoEditorView
        where TPlugin : class, IPlugin
    {
    }


    public class ApplyPluginContext : ApplyPluginContext<IPhotoEditorView, IPlugin>
    {
    }
}
