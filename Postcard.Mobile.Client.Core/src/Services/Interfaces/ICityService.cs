/*
 * City queries over IEntityService keyed by int, returning CityItemViewModel lists filtered by
 * country code and optionally narrowed by search text.
 */
using Quaritro.Persistence.Services;
using Postcard.Mobile.Client.Core.ViewModels.City;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface ICityService : IEntityService<int, City>
    {
        /// <summary>
        /// countryCode defaults to "BE", so calls that omit it query that code.
        /// </summary>
        Task<List<CityItemViewModel>> ToListWithCountryCodeAsync(string countryCode = "BE", CancellationToken cancellationToken = default);
        Task<List<CityItemViewModel>> ToListBySearchWithCountryCodeAsync(string searchText, string countryCode = "BE", CancellationToken cancellationToken = default);
        /// <summary>
        /// This is the only synchronous lookup here; it matches on postal code and city name
        /// together.
        /// </summary>
        CityItemViewModel FindWithPostalCodeAndCityName(string postalCode, string cityName);
        Task<CityItemViewModel> FindAsync(int id, CancellationToken cancellationToken = default);
        Task ClearAsync(CancellationToken cancellationToken = default);
    }
}
