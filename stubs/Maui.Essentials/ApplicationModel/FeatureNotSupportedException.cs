// Stand-in for Microsoft.Maui.Essentials on this machine: raised when a device feature is missing.
namespace Microsoft.Maui.ApplicationModel;

public class FeatureNotSupportedException : NotSupportedException
{
}
