/*
 * Answers whether a plugin may be applied in the given context.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;

namespace Quaritro.Xamarin.PhotoEditor.Plugins
{
    public interface IPluginDelegate
    {
        bool CanApplyPlugin(PluginContext<IPhotoEditorView, IPlugin> plugin);
    }

}
