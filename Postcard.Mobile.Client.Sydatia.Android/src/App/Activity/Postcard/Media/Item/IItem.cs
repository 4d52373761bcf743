namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media.Item
{
    /// <summary>
    /// An item of a media list: a photo or video of the store, an import button, a layout, an overlay.
    /// </summary>
    public interface IItem
    {
    }
}
