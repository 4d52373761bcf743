/*
 * List item for an overlay, holding a path relative to the app's assets folder.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media.Item
{
    public class OverlayItem : IItem
    {
        public string Path { get; set; }
    }
}
