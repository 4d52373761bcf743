/*
 * Video variant of the media store item, adding a duration string shown as is.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media.Item
{
    public class VideoMediaStore: BaseMediaStore
    {
        public string Duration { get; set; }
    }
}
