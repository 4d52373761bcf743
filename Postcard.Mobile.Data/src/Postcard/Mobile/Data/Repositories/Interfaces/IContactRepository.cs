/*
 * Contacts are keyed by string ids rather than ints. The list queries filter by the dirty flag,
 * the deleted flag or both, and return the results as T.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Quaritro.Persistence.Repositories;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Data.Repositories.Interfaces
{
    public interface IContactRepository : IRepository<string, Contact>
    {
        /// <summary>
        /// Every overload here passes an untyped mapperParameters object along.
        /// </summary>
        Task<List<T>> GetAllAsync<T>(object mapperParameters, CancellationToken cancellationToken = default);
        Task<List<T>> GetAllByIsDirtyAsync<T>(bool isDirty, object mapperParameters, CancellationToken cancellationToken = default);
        Task<List<T>> GetAllByDeletedAsync<T>(bool deleted, object mapperParameters, CancellationToken cancellationToken = default);
        /// <summary>
        /// Takes both flags at once, next to the single-flag overloads above.
        /// </summary>
        Task<List<T>> GetAllAsync<T>(bool deleted, bool isDirty, object mapperParameters, CancellationToken cancellationToken = default);
    }
}
