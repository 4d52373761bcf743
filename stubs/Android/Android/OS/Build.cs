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
    JellyBeanMr2 = 18,
    Q = 29,
    R = 30,
    Tiramisu = 33,
    UpsideDownCake = 34,
}
