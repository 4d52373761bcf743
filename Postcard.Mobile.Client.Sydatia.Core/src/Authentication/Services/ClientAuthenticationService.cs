/*
 * Wraps an IOidcClient for login, logout and session checks, and persists the outcome in
 * IPingPreferences. AuthenticateAsync runs the browser login; on success it stores a new
 * AuthenticationSession along with the user's id, email and names taken from claims. LogoutAsync
 * sends the stored identity token as a hint and, on success, clears those same preferences.
 * IsAuthenticatedAsync exchanges the stored refresh token for new tokens, saves the resulting
 * session, and reports whether the new access token is unexpired. Client errors come back as
 * result objects, and on error the stored preferences are left as they were.
 */
using IdentityModel.OidcClient;
using Microsoft.Extensions.Logging;
using Postcard.Mobile.Client.Sydatia.Core.Authentication.Models;
using Postcard.Mobile.Client.Sydatia.Core.Authentication.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Preference.Interfaces;
using System.Security.Claims;


namespace Postcard.Mobile.Client.Sydatia.Core.Authentication.Services;


public class ClientAuthenticationService : IClientAuthenticationService
{
    #region Constructors

    /// <summary>
    /// The logger is optional; when it is null, the debug message after login is simply skipped.
    /// </summary>
    public ClientAuthenticationService(IOidcClient oidcClient,
                                       IPingPreferences pingPreferences,
                                       ILogger? logger = null)
    {
        OidcClient = oidcClient;
        PingPreferences = pingPreferences;
        Logger = logger;
    }

    #endregion


    #region Properties

    private IOidcClient OidcClient { get; }
    private IPingPreferences PingPreferences { get; }
    private ILogger? Logger { get; }

    #endregion


    #region Methods

    public async Task<LoginResult> AuthenticateAsync(bool trySilent = true, CancellationToken cancellationToken = default)
    {
        // With trySilent true the browser runs hidden, otherwise it is visible. Logout builds its
        // request the same way, with the same timeout of 5.
        LoginRequest loginRequest = new()
        {
            BrowserDisplayMode = trySilent ? IdentityModel.OidcClient.Browser.DisplayMode.Hidden : IdentityModel.OidcClient.Browser.DisplayMode.Visible,
            BrowserTimeout = 5
        };

        LoginResult result = await OidcClient.LoginAsync(loginRequest, cancellationToken).ConfigureAwait(false);
        // Returning here, before any preference is written, keeps the previous session and profile
        // values intact when login fails.
        if (result.IsError)
        {
            return result;
        }

        // The token endpoint and client credentials come from the client's options rather than
        // from the login result.
        ProviderInformation info = OidcClient.Options.ProviderInformation;
        AuthenticationSession? authenticationSession = new()
        {
            AccessToken = result.AccessToken,
            ClientId = OidcClient.Options.ClientId,
            ClientSecret = OidcClient.Options.ClientSecret,
            TokenEndpoint = info.TokenEndpoint,
            RefreshToken = result.RefreshToken,
            IdentityToken = result.IdentityToken,
            AccessTokenExpiration = result.AccessTokenExpiration
        };

        // Construit une session
        PingPreferences.AuthenticationSession = authenticationSession;

        // A missing claim becomes an empty string, and a repeated claim type yields its first
        // occurrence. For example, a token with no "email" claim stores Email as "".
        string? identifier = result.User.Claims.FirstOrDefault(c => c.Type == "sub")?.Value ?? string.Empty;
        string? email = result.User.Claims.FirstOrDefault(c => c.Type == "email")?.Value ?? string.Empty;
        string? firstName = result.User.Claims.FirstOrDefault(c => c.Type == "given_name")?.Value ?? string.Empty;
        string? lastName = result.User.Claims.FirstOrDefault(c => c.Type == "family_name")?.Value ?? string.Empty;

        PingPreferences.Identifier = identifier;
        PingPreferences.Email = email;
        PingPreferences.FirstName = firstName;
        PingPreferences.LastName = lastName;

        // The expiry is logged from the stored session, so it matches what IsAuthenticatedAsync
        // will later replace.
        Logger?.LogDebug("New AuthenticationSession, access token expires at {AccessTokenExpiration}", authenticationSession.AccessTokenExpiration);

        return result;
    }

    public async Task<LogoutResult> LogoutAsync(bool trySilent = true, CancellationToken cancellationToken = default)
    {
        // With no stored session the hint is null, and the logout request is sent without an
        // identity token hint.
        string? id_token_hint = PingPreferences.AuthenticationSession?.IdentityToken;
        LogoutRequest logoutRequest = new()
        {
            BrowserDisplayMode = trySilent ? IdentityModel.OidcClient.Browser.DisplayMode.Hidden : IdentityModel.OidcClient.Browser.DisplayMode.Visible,
            IdTokenHint = id_token_hint,
            BrowserTimeout = 5
        };

        LogoutResult result = await OidcClient.LogoutAsync(logoutRequest, cancellationToken).ConfigureAwait(false);
        if (result.IsError)
        {
            return result;
        }

        // Logout writes null where login wrote empty strings for missing claims, so readers of
        // these preferences meet both forms.
        PingPreferences.AuthenticationSession = null;
        PingPreferences.Identifier = null;
        PingPreferences.Email = null;
        PingPreferences.FirstName = null;
        PingPreferences.LastName = null;

        return result;
    }

    // Check is user is already authenticated
    public async Task<bool> IsAuthenticatedAsync(CancellationToken cancellationToken)
    {
        AuthenticationSession? authenticationSession = PingPreferences.AuthenticationSession;
        // With no stored session, false is returned without contacting the identity provider.
        if (authenticationSession == null)
        {
            return false;
        }

        // Rafraichir les tokens d'accès, en cas d'erreur, cela veut dire que l'on est pas authentifié
        IdentityModel.OidcClient.Results.RefreshTokenResult result = await OidcClient.RefreshTokenAsync(authenticationSession.RefreshToken, cancellationToken: cancellationToken).ConfigureAwait(false);
        if (result.IsError)
        {
            return false;
        }

        ProviderInformation info = OidcClient.Options.ProviderInformation;
        // The new session replaces the old one before expiry is checked, so it is saved even if
        // its access token has already expired.
        AuthenticationSession? newAuthenticationSession = new()
        {
            AccessToken = result.AccessToken,
            ClientId = OidcClient.Options.ClientId,
            ClientSecret = OidcClient.Options.ClientSecret,
            TokenEndpoint = info.TokenEndpoint,
            RefreshToken = result.RefreshToken,
            IdentityToken = result.IdentityToken ?? authenticationSession.IdentityToken,
            AccessTokenExpiration = result.AccessTokenExpiration
        };

        PingPreferences.AuthenticationSession = newAuthenticationSession;

        // True only when CompareTo returns -1, matching Earlier. For an expiry of 10:00, a check
        // at 09:59 gives true, while a check at exactly 10:00 gives Same (0) and so false.
        return DateTimeOffset.Now.CompareTo(newAuthenticationSession.AccessTokenExpiration) is (int)TimeComparison.Earlier;
    }

    #endregion


    #region Nested types

    /// <summary>
    /// Names the -1, 0 and 1 outcomes of DateTimeOffset.CompareTo so the expiry check reads as a
    /// comparison.
    /// </summary>
    private enum TimeComparison
    {
        Earlier = -1,
        Same = 0,
        Later = 1
    }

    #endregion
}
