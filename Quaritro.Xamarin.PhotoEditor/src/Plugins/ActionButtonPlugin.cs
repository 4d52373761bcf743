using System;
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Plugins
{
    /// <summary>
    /// Puts the action placeholder of its delegate over the editor view and raises ClickEvent when
    /// the photo is clicked; its drawer calls Click.
    /// </summary>
    public class ActionButtonPlugin : ObserverPlugin<IActionPlaceHolderPluginDelegate<object>, IActionPlaceHolderPluginDrawer>
    {
        public event EventHandler<ActionButtonPluginEventArgs> ClickEvent;

        public void Click(ActionButtonPluginEventArgs e)
        {
            ClickEvent?.Invoke(this, e);
        }

        protected override IActionPlaceHolderPluginDrawer GetDrawer(IPluginDrawerFactory drawerFactory)
        {
            return (IActionPlaceHolderPluginDrawer)drawerFactory.ActionButtonDrawer;
        }
    }
}
