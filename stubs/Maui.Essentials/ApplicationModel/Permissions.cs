// Stand-in for Microsoft.Maui.Essentials on this machine: this host has no permission prompts; the program may use the camera and storage it can reach, so each permission is granted.
namespace Microsoft.Maui.ApplicationModel;

public static class Permissions
{
    public static Task<PermissionStatus> CheckStatusAsync<TPermission>()
        where TPermission : BasePermission, new() => Task.FromResult(PermissionStatus.Granted);

    public static Task<PermissionStatus> RequestAsync<TPermission>()
        where TPermission : BasePermission, new() => Task.FromResult(PermissionStatus.Granted);

    public abstract class BasePermission
    {
    }

    public class Camera : BasePermission
    {
    }

    public class StorageRead : BasePermission
    {
    }
}
