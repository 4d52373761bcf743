/*
 * Wraps an OidcClient behind the IOidcClient interface. The client is built from the given
 * options, and login, logout and token refresh calls pass straight through with their cancellation
 * tokens.
 */
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.OidcClient.Results;
using IdentityModel.Client;

namespace IdentityModel.OidcClient;

public class OidcClientAdapter : IOidcClient
{
    public OidcClientAdapter(OidcClientOptions options)
    {
        OidcClient = new OidcClient(options);
    }

    /// <summary>
    /// Exposes the wrapped client itself, so callers can reach members that are not on the
    /// interface.
    /// </summary>
    public OidcClient OidcClient { get; }
    public OidcClientOptions Options => OidcClient.Options;

    public async Task<LoginResult> LoginAsync(LoginRequest? request = null,
        CancellationToken cancellationToken = default)
    {
        // ConfigureAwait(false) lets the continuation run without returning to the caller's
        // synchronization context, such as the UI thread.
        return await OidcClient.LoginAsync(request, cancellationToken).ConfigureAwait(false);
    }

    public async Task<LogoutResult> LogoutAsync(LogoutRequest? request = null,
        CancellationToken cancellationToken = default)
    {
        return await OidcClient.LogoutAsync(request, cancellationToken).ConfigureAwait(false);
    }

    public async Task<RefreshTokenResult> RefreshTokenAsync(string refreshToken, Parameters? backChannelParameters = null,
        CancellationToken cancellationToken = default)
    {
        return await OidcClient.RefreshTokenAsync(refreshToken, backChannelParameters, cancellationToken: cancellationToken).ConfigureAwait(false);
    }
}
