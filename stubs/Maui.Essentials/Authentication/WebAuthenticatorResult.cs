// Stand-in for Microsoft.Maui.Essentials on this machine: the parameters a sign-in ended with.
namespace Microsoft.Maui.Authentication;

public class WebAuthenticatorResult
{
    public WebAuthenticatorResult(Dictionary<string, string> properties) => Properties = properties;

    public Dictionary<string, string> Properties { get; }
}
