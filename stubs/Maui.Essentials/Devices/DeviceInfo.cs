// Stand-in for Microsoft.Maui.Essentials on this machine: this host, seen as the Android device the app is made for.
namespace Microsoft.Maui.Devices;

public static class DeviceInfo
{
    public static DevicePlatform Platform => DevicePlatform.Android;

    public static DeviceType DeviceType => DeviceType.Physical;

    public static Version Version => Environment.OSVersion.Version;

    public static string VersionString => Version.ToString();

    public static string Model => "Linux host";

    public static string Name => Environment.MachineName;
}
