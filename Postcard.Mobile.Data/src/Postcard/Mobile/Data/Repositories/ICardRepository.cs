/*
 * Card repository keyed by int ids. It adds list queries that return cards as a caller-chosen T,
 * either all of them or only the pending, sent or lost ones, plus a count of pending cards and a
 * lookup for the last card.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Quaritro.Persistence.Repositories;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Data.Repositories
{
    public interface ICardRepository : IRepository<int, Card>
    {
        /// <summary>
        /// Each generic list takes an untyped mappingParameters object beside the cancellation
        /// token, and the interface does not fix its shape.
        /// </summary>
        Task<List<T>> GetAllAsync<T>(object mappingParameters, CancellationToken cancellationToken = default);
        /// <summary>
        /// Gives just the number of pending cards, for callers that need no rows.
        /// </summary>
        Task<int> CountAllPendingAsync(CancellationToken cancellationToken = default);
        Task<List<T>> GetAllPendingAsync<T>(object mappingParameters, CancellationToken cancellationToken = default);
        Task<List<T>> GetAllSendedAsync<T>(object mappingParameters, CancellationToken cancellationToken = default);
        Task<List<T>> GetAllLostAsync<T>(object mappingParameters, CancellationToken cancellationToken = default);
        Task<Card> LastOrDefaultAsync(CancellationToken cancellationToken = default);
    }
}
