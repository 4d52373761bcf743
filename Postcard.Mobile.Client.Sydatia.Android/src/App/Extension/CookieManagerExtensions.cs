/*
 * Stores a cookie for a URL in the Android WebView cookie store and persists it right away. It
 * turns cookie acceptance on and sets the cookie. On API 21 and newer it calls
 * CookieManager.Flush; on older versions it syncs through CookieSyncManager.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using Java.Lang;
using Exception = System.Exception;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Extension;

public static class CookieManagerExtensions
{
    [System.Runtime.Versioning.SupportedOSPlatform("android")]
    public static void SaveCookie(this CookieManager cookieManager, Context context, string serverUrl, string cookie)
    {
        cookieManager.SetAcceptCookie(true);
        cookieManager.SetCookie(serverUrl, cookie);

        if ((int)Build.VERSION.SdkInt >= 21)
        {
#pragma warning disable CA1416 // Diese Aufrufe werden auf allen Plattformen nicht unterstützt.
            cookieManager.Flush();
#pragma warning restore CA1416 // Diese Aufrufe werden auf allen Plattformen nicht unterstützt.
        }
        else
        {
            try
            {
                CookieSyncManager.Instance.Sync();
            }
            catch (Exception)
            {
                CookieSyncManager.CreateInstance(context);
                CookieSyncManager.Instance.Sync();
            }
        }
    }
}
