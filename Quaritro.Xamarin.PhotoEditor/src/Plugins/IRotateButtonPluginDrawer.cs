/*
 * A plugin drawer that can also show and hide a rotate button, given the plugin context and its
 * saved data.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Plugins
{
    public interface IRotateButtonPluginDrawer: IPluginDrawer
    {
        void Show(PluginContext pluginContext, object savedData);
        void Hide(PluginContext pluginContext, object savedData);
    }
}
