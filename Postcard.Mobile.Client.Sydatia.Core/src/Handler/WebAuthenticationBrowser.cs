/*
 * Adapts MAUI's WebAuthenticator to the OIDC client's IBrowser. It opens the start URL, waits for
 * the callback URL, and rebuilds the callback parameters into a response URL for the OIDC client
 * to parse. Failures are returned as browser result types instead of being thrown.
 */
using Flurl;
using IdentityModel.OidcClient.Browser;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.Authentication;

namespace Postcard.Mobile.Client.Sydatia.Core.Handler;

public class WebAuthenticationBrowser : IBrowser
{
    public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
    {
        var startUri = new Uri(options! .StartUrl!);
        var endUri = new Uri(options.EndUrl!);
        // Where the platform supports it, an ephemeral session does not share cookies with the
        // regular browser, so an earlier sign-in is not reused.
        var webAuthenticatorOptions = new WebAuthenticatorOptions
        {
            Url = startUri,
            CallbackUrl = endUri,
            PrefersEphemeralWebBrowserSession = true
        };
        try
        {
            // Cancellation is reported as UserCancel, HTTP failures as HttpError, and any other
            // exception as UnknownError.
            var authenticationResult = await WebAuthenticator.Default.AuthenticateAsync(webAuthenticatorOptions);

            return new BrowserResult
            {
                Response = ParseAuthenticatorResult(options, authenticationResult),
                ResultType = BrowserResultType.Success
            };
        }
        catch (TaskCanceledException)
        {
            return new BrowserResult
            {
                //Login has been cancelled
                ResultType = BrowserResultType.UserCancel
            };
        }
        catch (HttpRequestException)
        {
            return new BrowserResult
            {
                ResultType = BrowserResultType.HttpError
            };
        }
        catch (Exception)
        {
            return new BrowserResult
            {
                ResultType = BrowserResultType.UnknownError
            };
        }
    }

    /// <summary>
    /// Parameters that are missing from the callback are removed rather than written as empty
    /// values. The query keys come from the local variable names through nameof, so renaming a
    /// variable changes its key.
    /// </summary>
    private string ParseAuthenticatorResult(BrowserOptions options, WebAuthenticatorResult? result)
    {
        // A null result gives an empty response, and the caller still marks that result as a
        // success.
        if (result is null)
        {
            return string.Empty;
        }

        result.Properties.TryGetValue("code", out string? code);
        result.Properties.TryGetValue("scope", out string? scope);
        result.Properties.TryGetValue("state", out string? state);
        result.Properties.TryGetValue("session_state", out string? session_state);

        var url = new Url(options.EndUrl + "#");

        // Passing false for the encoded flag means Flurl encodes the raw callback values itself.
        url.SetQueryParam(nameof(code), code, false, NullValueHandling.Remove);
        url.SetQueryParam(nameof(scope), scope, false, NullValueHandling.Remove);
        url.SetQueryParam(nameof(state), state, false, NullValueHandling.Remove);
        url.SetQueryParam(nameof(session_state), session_state, false, NullValueHandling.Remove);
        // Flurl's Url converts implicitly to its serialized string form.
        return url;
    }
}
