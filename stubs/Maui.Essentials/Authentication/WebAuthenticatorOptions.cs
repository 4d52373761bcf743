// Stand-in for Microsoft.Maui.Essentials on this machine: where a sign-in starts and the address it ends at.
namespace Microsoft.Maui.Authentication;

public class WebAuthenticatorOptions
{
    public Uri Url { get; set; }

    public Uri CallbackUrl { get; set; }

    public bool PrefersEphemeralWebBrowserSession { get; set; }
}
