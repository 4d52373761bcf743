/*
 * Country lookups by int id, by country code or by name. The lists take a filteredDeleted flag,
 * and most lookups come in pairs: one returns the Country entity and one returns T with mapping
 * parameters.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Quaritro.Persistence.Repositories;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Data.Repositories.Interfaces
{
    public interface ICountryRepository : IRepository<int, Country>
    {
        Task<List<Country>> ToListAsync(bool filteredDeleted, CancellationToken cancellationToken = default);
        Task<List<T>> ToListAsync<T>(bool filteredDeleted, object mappingParameters, CancellationToken cancellationToken = default);

        Task<T> FirstOrDefaultByCountryCodeAsync<T>(string countryCode, object mappingParameters, CancellationToken cancellationToken = default);
        Task<Country> FirstOrDefaultByCountryCodeAsync(string countryCode, CancellationToken cancellationToken = default);

        /// <summary>
        /// The cancellation token has no default here, so every caller must pass one.
        /// </summary>
        Task<Country> FindWithNameAsync(string name, CancellationToken cancellationToken);
    }
}
