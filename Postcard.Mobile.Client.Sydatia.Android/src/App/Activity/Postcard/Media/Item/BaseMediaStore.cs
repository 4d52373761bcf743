/*
 * Base list item for a device media file, holding its numeric id and file path.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media.Item
{
    public class BaseMediaStore: IItem
    {
        public long Id { get; set; }

        public string Path { get; set; }
    }
}
