/*
 * A plugin drawer that can also show and hide an action placeholder, given the plugin context and
 * its saved data.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Plugins
{
    public interface IActionPlaceHolderPluginDrawer : IPluginDrawer
    {
        void Show(PluginContext pluginContext, object savedData);
        void Hide(PluginContext pluginContext, object savedData);
    }
}
