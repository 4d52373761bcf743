/*
 * Lets an OpenID Connect client open its sign-in page through the platform web authenticator and
 * get a callback URL back. InvokeAsync starts the flow at StartUrl and waits for the redirect to
 * EndUrl. It then hands the returned properties to ParseAuthenticatorResult, which rebuilds them
 * into a URL string. Failures inside the flow become BrowserResult types instead of exceptions.
 */
using Flurl;
using IdentityModel.OidcClient.Browser;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Maui.Authentication;
using Microsoft.Maui.ApplicationModel;

namespace Postcard.Mobile.Client.Sydatia.Core.Helpers
{
    public class WebAuthenticationBrowser : IBrowser
    {
        [SuppressMessage("Usage", "PS0003:A parameter of type CancellationToken on a non-private delegate or method should be optional", Justification = "<Pending>")]
        public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
        {
            Uri startUri = new(options.StartUrl);
            Uri endUri = new(options.EndUrl);

            // An ephemeral session asks the platform not to share cookies with the regular
            // browser, so an earlier sign-in is not reused.
            WebAuthenticatorOptions wao = new()
            {
                Url = startUri,
                CallbackUrl = endUri,
                PrefersEphemeralWebBrowserSession = true
            };

            // Cancellation maps to UserCancel, HttpRequestException to HttpError, and anything
            // else to UnknownError. A malformed StartUrl or EndUrl still throws from the Uri
            // constructors above.
            try
            {
                WebAuthenticatorResult wares = await WebAuthenticator.AuthenticateAsync(wao);

                var bResult = new BrowserResult
                {
                    Response = ParseAuthenticatorResult(options, wares),
                    ResultType = BrowserResultType.Success
                };

                return bResult;
            }
            catch (TaskCanceledException)
            {
                // The user canceled
                return new BrowserResult
                {
                    ResultType = BrowserResultType.UserCancel
                };
            }
            catch (HttpRequestException)
            {
                // Timeout / HTTP error codes
                return new BrowserResult
                {
                    ResultType = BrowserResultType.HttpError
                };
            }
            catch (Exception)
            {
                // Or by other failures
                return new BrowserResult
                {
                    ResultType = BrowserResultType.UnknownError
                };
            }
        }

        private string ParseAuthenticatorResult(BrowserOptions options, WebAuthenticatorResult result)
        {
            // A null result still yields a Success BrowserResult with an empty Response.
            if (result == null)
            {
                return string.Empty;
            }

            result.Properties.TryGetValue("code", out var code);
            result.Properties.TryGetValue("scope", out var scope);
            result.Properties.TryGetValue("state", out var state);
            result.Properties.TryGetValue("session_state", out var sessionState);

            // Only code, scope, state and session_state are carried over. A key missing from
            // Properties leaves its value null, and NullValueHandling.Remove then omits that
            // parameter. Values are passed as not yet encoded, so Flurl encodes them.
            Url url = new(options.EndUrl + "#");
            url = url.SetQueryParam("code", code, false, NullValueHandling.Remove);
            url = url.SetQueryParam("scope", scope, false, NullValueHandling.Remove);
            url = url.SetQueryParam("state", state, false, NullValueHandling.Remove);
            url = url.SetQueryParam("session_state", sessionState, false, NullValueHandling.Remove);

            return url;
        }
    }
}
