/*
 * Country lookups that return either Country entities or view models through generic overloads.
 * The generic ToListAsync restricts T to CountryItemViewModel or its subclasses, while
 * FirstOrDefaultAsync<T> leaves T unconstrained. filteredDeleted defaults to true on both list
 * methods, and AddOrUpdateAllAsync takes a whole list at once.
 */
using Postcard.Mobile.Client.Core.ViewModels.Country;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface ICountryService
    {
        Task<List<Country>> ToListAsync(bool filteredDeleted = true, CancellationToken cancellationToken = default);
        Task<List<T>> ToListAsync<T>(bool filteredDeleted = true, CancellationToken cancellationToken = default) where T : CountryItemViewModel;
        Task<Country> SingleOrDefaultAsync(string name, CancellationToken cancellationToken = default);
        Task<Country> SingleOrDefaultAsync(int id, CancellationToken cancellationToken = default);
        Task<T> FirstOrDefaultAsync<T>(int id, CancellationToken cancellationToken = default);
        /// <summary>
        /// T appears only in the return type, so callers must spell it out, as in
        /// FirstOrDefaultByCountryCodeAsync&lt;CountryItemViewModel&gt;(code); without it the
        /// non-generic overload is chosen.
        /// </summary>
        Task<T> FirstOrDefaultByCountryCodeAsync<T>(string countryCode, CancellationToken cancellationToken = default);
        Task<Country> FirstOrDefaultByCountryCodeAsync(string countryCode, CancellationToken cancellationToken = default);
        Task AddOrUpdateAllAsync(List<Country> countries, CancellationToken cancellationToken = default);
    }
}
