// Stand-in for Microsoft.Maui.Essentials on this machine: no browser; an HttpClient opens the sign-in address and follows its redirects to the callback address.
using System.Net;
using System.Text.RegularExpressions;
using System.Web;

namespace Microsoft.Maui.Authentication;

public static class WebAuthenticator
{
    public static IWebAuthenticator Default { get; } = new HttpWebAuthenticator();

    /// <summary>Who signs in (the provider's login_hint), as a person would on its page; POSTCARD_LOGIN_HINT by default.</summary>
    public static string LoginHint { get; set; } = Environment.GetEnvironmentVariable("POSTCARD_LOGIN_HINT");

    /// <summary>What a person does on a page the sign-in shows (its address and links): the link they follow, or null to give up.</summary>
    public static Func<Uri, IReadOnlyList<Uri>, Task<Uri>> OnPage { get; set; }

    // Called by the callback activity with the intent of the redirect to the app.
    public static bool OnResume(Android.Content.Intent intent) => false;

    public static Task<WebAuthenticatorResult> AuthenticateAsync(WebAuthenticatorOptions webAuthenticatorOptions) =>
        Default.AuthenticateAsync(webAuthenticatorOptions);

    private sealed class HttpWebAuthenticator : IWebAuthenticator
    {
        private static readonly Regex Link = new("<a\\s[^>]*href=\"([^\"]*)\"", RegexOptions.IgnoreCase);

        public async Task<WebAuthenticatorResult> AuthenticateAsync(WebAuthenticatorOptions webAuthenticatorOptions)
        {
            using var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });
            var callback = webAuthenticatorOptions.CallbackUrl.GetLeftPart(UriPartial.Path);
            var address = webAuthenticatorOptions.Url;
            if (!string.IsNullOrEmpty(LoginHint))
            {
                address = new Uri(address.AbsoluteUri + (address.Query.Length > 0 ? "&" : "?") + "login_hint=" + Uri.EscapeDataString(LoginHint));
            }
            while (!address.GetLeftPart(UriPartial.Path).Equals(callback, StringComparison.OrdinalIgnoreCase))
            {
                using var response = await client.GetAsync(address);
                if (response.Headers.Location != null && (int)response.StatusCode is >= 300 and < 400)
                {
                    address = new Uri(address, response.Headers.Location);
                    continue;
                }
                response.EnsureSuccessStatusCode();
                var links = Link.Matches(await response.Content.ReadAsStringAsync())
                    .Select(m => new Uri(address, WebUtility.HtmlDecode(m.Groups[1].Value)))
                    .ToList();
                address = (OnPage == null ? null : await OnPage(address, links)) ?? throw new TaskCanceledException("The sign-in was left on its page.");
            }
            var properties = new Dictionary<string, string>();
            foreach (var part in new[] { address.Query, address.Fragment })
            {
                var values = HttpUtility.ParseQueryString(part.TrimStart('#'));
                foreach (var key in values.AllKeys.Where(k => k != null))
                {
                    properties[key] = values[key];
                }
            }
            return new WebAuthenticatorResult(properties);
        }
    }
}
