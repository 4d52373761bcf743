/*
 * Puts an IdentityModel OidcClient and its options behind an interface for login, token refresh
 * with optional back-channel parameters, and logout, each of which can be cancelled.
 */
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.Client;
using IdentityModel.OidcClient.Results;

namespace IdentityModel.OidcClient;

public interface IOidcClient
{
    OidcClient OidcClient { get; }

    OidcClientOptions Options { get; }

    Task<LoginResult> LoginAsync(LoginRequest request = null, CancellationToken cancellationToken = default);

    Task<RefreshTokenResult> RefreshTokenAsync(string refreshToken, Parameters backChannelParameters = null, CancellationToken cancellationToken = default);

    Task<LogoutResult> LogoutAsync(LogoutRequest request = null, CancellationToken cancellationToken = default);
}
