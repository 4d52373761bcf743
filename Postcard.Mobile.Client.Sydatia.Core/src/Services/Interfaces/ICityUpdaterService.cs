/*
 * Declares a city update for a country code that defaults to "BE", with no cancellation token.
 */
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface ICityUpdaterService
{
    Task UpdateCitiesAsync(string countryCode = "BE");
}
