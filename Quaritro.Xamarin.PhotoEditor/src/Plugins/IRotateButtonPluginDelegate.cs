/*
 * Supplies the rotate button object for a plugin context, in addition to the apply check.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;

namespace Quaritro.Xamarin.PhotoEditor.Plugins
{
    public interface IRotateButtonPluginDelegate<out TRotateButon> : IPluginDelegate
    {
        TRotateButon GetRotateButon(PluginContext<IPhotoEditorView, IPlugin> context);
    }
}
