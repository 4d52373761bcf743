/*
 * Extends ILoginService with a token login that returns Task<bool>, alongside the inherited
 * IsLoggedInAsync and LogOutAsync.
 */
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;

public interface ISydatiaLoginService : ILoginService
{
    Task<bool> LoginWithTokenAsync(string token, CancellationToken cancellationToken = default);
}
