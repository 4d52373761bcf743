// Stand-in for the Android platform on this machine: the system settings' actions the app opens (the phone keeps such an intent as one another app would get).
namespace Android.Provider;

public static class Settings
{
    public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
}
