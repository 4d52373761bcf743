// Stand-in for the Android platform on this machine: the app's one store of web cookies, kept per URL for the app's process; cookies are set only while it accepts them.
using System.Net;

namespace Android.Webkit;

public sealed class CookieManager : Java.Lang.Object
{
    internal CookieContainer Cookies { get; } = new();
    private bool acceptCookie = true;

    private CookieManager()
    {
    }

    public static CookieManager Instance { get; } = new();

    public void SetAcceptCookie(bool accept) => acceptCookie = accept;

    // value is a Set-Cookie header's value; it holds for the URL's host and path as its attributes say.
    public void SetCookie(string url, string value)
    {
        if (acceptCookie)
        {
            Cookies.SetCookies(new Uri(url), value);
        }
    }

    // The cookies live in memory: there is no storage to write them to.
    public void Flush()
    {
    }
}
