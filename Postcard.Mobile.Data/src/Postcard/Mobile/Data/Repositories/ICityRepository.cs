/*
 * City lookups keyed by int ids. The lists are filtered by country code and can be narrowed
 * further by search text, and one lookup finds a city by postal code and city name.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Quaritro.Persistence.Repositories;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Data.Repositories
{
    public interface ICityRepository : IRepository<int, City>
    {
        /// <summary>
        /// Omitting countryCode applies the default written in the signature.
        /// </summary>
        Task<List<T>> ToListWithCountryCodeAsync<T>(string countryCode = "BE", CancellationToken cancellationToken = default);
        Task<List<T>> ToListBySearchWithCountryCodeAsync<T>(string searchText, string countryCode = "BE", CancellationToken cancellationToken = default);

        /// <summary>
        /// Unlike the list methods, this lookup is synchronous and takes no cancellation token.
        /// </summary>
        T FindWithPostalCodeAndCityName<T>(string postalCode, string cityName);
    }
}
