/*
 * Supplies the placeholder object for a plugin context, in addition to the apply check.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;

namespace Quaritro.Xamarin.PhotoEditor.Plugins
{
    public interface IPlaceholderPluginDelegate<out TPlaceHolder>: IPluginDelegate
    {
        TPlaceHolder GetPlaceHolder(PluginContext<IPhotoEditorView, IPlugin> context);
    }

}
