/*
 * Declares city storage on top of IEntityService keyed by int. Cities can be listed for a country
 * code, optionally narrowed by search text, and found by postal code and name or by id. The
 * interface also provides a clear operation.
 */
using Quaritro.Persistence.Services;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface ICityService : IEntityService<int, City>
{
    /// <summary>
    /// countryCode defaults to "BE", so calling with no arguments lists the cities for that code.
    /// </summary>
    Task<List<CityItemViewModel>> ToListWithCountryCodeAsync(string countryCode = "BE", CancellationToken cancellationToken = default);
    Task<List<CityItemViewModel>> ToListBySearchWithCountryCodeAsync(string searchText, string countryCode = "BE", CancellationToken cancellationToken = default);
    /// <summary>
    /// This is the only synchronous member here, and it returns the item directly rather than a
    /// Task.
    /// </summary>
    public CityItemViewModel FindWithPostalCodeAndCityName(string postalCode, string cityName);
    Task<CityItemViewModel> FindAsync(int id, CancellationToken cancellationToken = default);
    Task ClearAsync(CancellationToken cancellationToken = default);
}
