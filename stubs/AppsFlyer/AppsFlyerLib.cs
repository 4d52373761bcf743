// Stand-in for the AppsFlyer SDK on this machine (not served): there is no AppsFlyer server to send the app's events to, so logging one does nothing.
using Android.Content;

namespace Com.Appsflyer;

public sealed class AppsFlyerLib : Java.Lang.Object
{
    private AppsFlyerLib()
    {
    }

    public static AppsFlyerLib Instance { get; } = new();

    public void LogEvent(Context context, string eventName, IDictionary<string, Java.Lang.Object> eventValues)
    {
    }
}
