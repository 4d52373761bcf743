/*
 * Declares one awaitable country update with an optional token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface ICountryUpdaterService
{
    Task UpdateCountriesAsync(CancellationToken cancelationToken = default);
}
