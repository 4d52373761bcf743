// Stand-in for Microsoft.Maui.Essentials on this machine: whether the device is a real one.
namespace Microsoft.Maui.Devices;

public enum DeviceType
{
    Physical
}
