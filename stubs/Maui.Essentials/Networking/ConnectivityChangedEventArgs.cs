// Stand-in for Microsoft.Maui.Essentials on this machine: a change of the network the device reaches.
namespace Microsoft.Maui.Networking;

public class ConnectivityChangedEventArgs : EventArgs
{
    public ConnectivityChangedEventArgs(NetworkAccess access) => NetworkAccess = access;

    public NetworkAccess NetworkAccess { get; }
}
