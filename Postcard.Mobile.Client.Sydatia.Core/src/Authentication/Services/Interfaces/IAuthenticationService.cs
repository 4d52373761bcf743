/*
 * Contract for signing a user in and out, returning IdentityModel OIDC client result types, with
 * an optional silent attempt and cancellation. The client variant adds a check for whether a user
 * is currently authenticated.
 */
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.OidcClient;

namespace Postcard.Mobile.Client.Sydatia.Core.Authentication.Services.Interfaces
{
    public interface IAuthenticationService
    {
        Task<LoginResult> AuthenticateAsync(bool trySilent = true, CancellationToken cancellationToken = default);

        Task<LogoutResult> LogoutAsync(bool trySilent = true, CancellationToken cancellationToken = default);
    }

    public interface IClientAuthenticationService : IAuthenticationService
    {
        Task<bool> IsAuthenticatedAsync(CancellationToken cancellationToken);
    }
}
