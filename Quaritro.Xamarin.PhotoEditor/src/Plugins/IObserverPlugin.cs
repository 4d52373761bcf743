/*
 * A plugin that follows the transforms pushed onto and changed in the editor view it is applied to.
 */
namespace Quaritro.Xamarin.PhotoEditor.Plugins
{
    public interface IObserverPlugin : IPlugin
    {
    }
}
