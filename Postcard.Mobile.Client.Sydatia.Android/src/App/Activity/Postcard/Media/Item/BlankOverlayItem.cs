/*
 * Marker list item with no data; its view holder binds nothing from it.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media.Item
{
    public class BlankOverlayItem : IItem
    {
    }
}
