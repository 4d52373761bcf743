/*
 * Links a plugin to its untyped saved data; the interface is covariant in the plugin type.
 */
namespace Quaritro.Xamarin.PhotoEditor.Plugins.Entry
{
    public interface IPluginEntry<out TPlugin>
        where TPlugin : class, IPlugin
    {
        TPlugin Plugin { get; }
        object SavedData { get; set; }
    }
}
