/*
 * Event data of an action button click: the plugin and the editor view whose button was clicked.
 */
namespace Quaritro.Xamarin.PhotoEditor.Plugins
{
    public class ActionButtonPluginEventArgs : System.EventArgs
    {
        public IPhotoEditorView PhotoEditorView { get; set; }
        public ActionButtonPlugin Plugin { get; set; }
    }
}
