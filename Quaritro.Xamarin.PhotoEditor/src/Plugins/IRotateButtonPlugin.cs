/*
 * A plugin that shows a button turning the image of its editor view a quarter turn per click.
 */
namespace Quaritro.Xamarin.PhotoEditor.Plugins
{
    public interface IRotateButtonPlugin : IPlugin
    {
    }
}
