// Stand-in for the Android platform on this machine: the device's build facts, for this host seen as a phone on a recent Android.
namespace Android.OS;

public static class Build
{
    public static string Device => Environment.MachineName;

    public static class VERSION
    {
        public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
    }
}

public enum BuildVersionCodes
{
    UpsideDownCake = 34,
}
