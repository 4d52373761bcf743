// Stand-in for OneSignalSDK.DotNet on this machine: the device's push-notification permission, which the person on this host grants.
namespace OneSignalSDK.DotNet.Core;

public class OneSignalNotifications
{
    public bool Permission { get; private set; }

    public Task<bool> RequestPermissionAsync(bool fallbackToSettings)
    {
        Permission = true;
        return Task.FromResult(Permission);
    }
}
