// Stand-in for OneSignalSDK.DotNet on this machine: keeps the app id it is started with and the user it describes.
using OneSignalSDK.DotNet.Core;

namespace OneSignalSDK.DotNet;

public static class OneSignal
{
    public static string AppId { get; private set; }

    public static OneSignalUser User { get; } = new();

    public static OneSignalNotifications Notifications { get; } = new();

    public static void Initialize(string appId) => AppId = appId;
}
