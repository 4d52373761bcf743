/*
 * Builds a file URI for an overlay item's asset by prefixing its Path with the Android asset
 * folder root.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media.Item;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media
{
    public static class OverlayItemHelper
    {
        public static string PathForPicasso(this OverlayItem overlayItem)
        {
            return $"file:///android_asset/{overlayItem.Path}";
        }
    }
}
