/*
 * Extends the shared login service with an asynchronous, cancellable sign-in from a token that
 * returns a bool.
 */
using Postcard.Mobile.Client.Core.Services.Interfaces;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface ISydatiaLoginService : ILoginService
{
    Task<bool> LoginWithTokenAsync(string token, CancellationToken cancellationToken = default);
}
