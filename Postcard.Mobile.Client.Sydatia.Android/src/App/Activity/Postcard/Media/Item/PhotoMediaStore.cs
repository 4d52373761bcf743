/*
 * Photo variant of the media store item, adding nothing to its base.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media.Item
{
    public class PhotoMediaStore: BaseMediaStore
    {
    }
}
