/*
 * Recipients keyed by int ids, with three list overloads that all return List<T>. They differ by
 * whether they take mapper parameters and a deleted flag.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Quaritro.Persistence.Repositories;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Data.Repositories.Interfaces
{
    public interface IRecipientRepository : IRepository<int, Recipient>
    {
        Task<List<T>> GetAllAsync<T>(CancellationToken cancellationToken = default);
        Task<List<T>> GetAllAsync<T>(object mapperParameters, CancellationToken cancellationToken = default);
        Task<List<T>> GetAllAsync<T>(bool deleted, object mapperParameters, CancellationToken cancellationToken = default);
    }
}
