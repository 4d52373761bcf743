// Stand-in for Microsoft.Maui.Essentials on this machine: raised when a device feature is turned off.
namespace Microsoft.Maui.ApplicationModel;

public class FeatureNotEnabledException : InvalidOperationException
{
}
