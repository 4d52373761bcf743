/*
 * Decides whether a plugin applies and supplies the action placeholder for a plugin context;
 * covariant in the placeholder type.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;

namespace Quaritro.Xamarin.PhotoEditor.Plugins
{
    public interface IActionPlaceHolderPluginDelegate<out TPlaceHolder>: IPluginDelegate
    {
        TPlaceHolder GetActionPlaceHolder(PluginContext<IPhotoEditorView, IPlugin> context);
    }
}
