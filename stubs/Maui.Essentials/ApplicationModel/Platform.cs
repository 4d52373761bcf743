// Stand-in for Microsoft.Maui.Essentials on this machine: Essentials' hold on the Android activities; the current activity is the one in front of the host's task.
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Microsoft.Maui.ApplicationModel;

public static class Platform
{
    public static Activity CurrentActivity => ActivityThread.TopActivity;

    public static void Init(Activity activity, Bundle bundle)
    {
    }

    public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
    {
    }
}
