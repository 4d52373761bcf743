/*
 * A plugin that shows a placeholder while its editor view has no image.
 */
namespace Quaritro.Xamarin.PhotoEditor.Plugins
{
    public interface IPlaceHolderPlugin : IPlugin
    {
    }
}
