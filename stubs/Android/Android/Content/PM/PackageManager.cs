// Stand-in for the Android platform on this machine: the app's package facts, from its manifest.
using Android.App;

namespace Android.Content.PM;

public class PackageManager : Java.Lang.Object
{
    public const string FeatureTelephony = "android.hardware.telephony";

    public PackageInfo GetPackageInfo(string packageName, int flags) => new(ActivityThread.Manifest.VersionName, ActivityThread.Manifest.VersionCode);

    // The phone here has a screen, a camera and telephony.
    public bool HasSystemFeature(string name) => true;
}

public class PackageInfo : Java.Lang.Object
{
    internal PackageInfo(string versionName, int versionCode)
    {
        VersionName = versionName;
        VersionCode = versionCode;
    }

    public string VersionName { get; }

    public int VersionCode { get; }
}

public enum Permission
{
    Denied = -1,
    Granted = 0,
}

public enum ScreenOrientation
{
    Unspecified = -1,
    Portrait = 1,
}

public enum LaunchMode
{
    Multiple = 0,
    SingleTop = 1,
    SingleTask = 2,
    SingleInstance = 3,
}
