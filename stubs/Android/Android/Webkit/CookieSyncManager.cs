// Stand-in for the Android platform on this machine: the old way to write the cookies to storage; the cookies live in the CookieManager's memory, so a sync has nothing to do.
using Android.Content;

namespace Android.Webkit;

public sealed class CookieSyncManager : Java.Lang.Object
{
    private static CookieSyncManager instance;

    private CookieSyncManager()
    {
    }

    // Made by CreateInstance first.
    public static CookieSyncManager Instance => instance ?? throw new Java.Lang.IllegalStateException("CookieSyncManager::createInstance() needs to be called before CookieSyncManager::getInstance()");

    public static CookieSyncManager CreateInstance(Context context) => instance ??= new CookieSyncManager();

    public void Sync()
    {
    }
}
