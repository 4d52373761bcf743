/*
 * Applies a font resource to a TextView by lowercasing the given name and looking it up among the
 * "font" resources of the given package, e.g. "Roboto_Bold" becomes "roboto_bold".
 */
using Android.Content.Res;
using Android.Widget;

namespace Postcard.Mobile.Client.Sydatia.Android.Helpers.TextViews;

public static class FontHelper
{
    public static void SetTypeFace(this TextView textview, string font, Resources resource, string PackageName)
    {
        string fontFamily2 = font.ToLower();
        // GetIdentifier returns 0 when no font resource has that name, and GetFont then throws
        // Resources.NotFoundException.
        int resource2 = resource.GetIdentifier(fontFamily2, "font", PackageName);
        global::Android.Graphics.Typeface? customFont = resource.GetFont(resource2);
        textview.SetTypeface(customFont, global::Android.Graphics.TypefaceStyle.Normal);
    }
}
