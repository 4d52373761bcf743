// Stand-in for Microsoft.Maui.Essentials on this machine: the app's servers answer on this host, so it always reaches them.
namespace Microsoft.Maui.Networking;

public static class Connectivity
{
    public static NetworkAccess NetworkAccess => NetworkAccess.Internet;

    public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
}
