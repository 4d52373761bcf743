// Stand-in for Microsoft.Maui.Essentials on this machine: raised when a permission cannot be checked or asked.
namespace Microsoft.Maui.ApplicationModel;

public class PermissionException : Exception
{
}
