// Stand-in for Microsoft.Maui.Essentials on this machine: the state of a permission.
namespace Microsoft.Maui.ApplicationModel;

public enum PermissionStatus
{
    Unknown,
    Denied,
    Granted
}
