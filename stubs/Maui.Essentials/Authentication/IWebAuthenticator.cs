// Stand-in for Microsoft.Maui.Essentials on this machine: runs a sign-in that ends at a callback address.
namespace Microsoft.Maui.Authentication;

public interface IWebAuthenticator
{
    Task<WebAuthenticatorResult> AuthenticateAsync(WebAuthenticatorOptions webAuthenticatorOptions);
}
