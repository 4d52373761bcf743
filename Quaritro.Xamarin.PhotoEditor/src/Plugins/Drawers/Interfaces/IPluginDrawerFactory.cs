/*
 * Supplies one drawer for each built-in plugin kind: action button, placeholder and rotate button.
 */
namespace Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces
{
    public interface IPluginDrawerFactory
    {
        IPluginDrawer ActionButtonDrawer { get; }

        IPluginDrawer PlaceholderDrawer { get; }

        IPluginDrawer RotateButtonDrawer { get; }
    }
}
