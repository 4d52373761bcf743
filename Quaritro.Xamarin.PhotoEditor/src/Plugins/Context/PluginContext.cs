/*
 * Base context holding a plugin and the photo editor view it acts on. The non-generic form fixes
 * both to the interface types used by the apply and disapply contexts.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins;

namespace Quaritro.Xamarin.PhotoEditor.Plugins.Context
{
    public class PluginContext<TPhotoEditorView, TPlugin> : IPluginContext<TPhotoEditorView, TPlugin>
        where TPhotoEditorView : class, IPhotoEditorView
        where TPlugin : class, IPlugin
    {
        public TPlugin Plugin { get; set; }
        public TPhotoEditorView PhotoEditorView { get; set; }
    }

    public class PluginContext : PluginContext<IPhotoEditorView, IPlugin>
    {
    }
}
