// Stand-in for Microsoft.Maui.Essentials on this machine: the network the device reaches.
namespace Microsoft.Maui.Networking;

public enum NetworkAccess
{
    Unknown,
    Internet
}
