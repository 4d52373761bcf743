/*
 * Recipient storage over IEntityService keyed by int. It lists recipients as view models: all of
 * them, one card's (by Card or by id), or those with given contact ids. It also offers single and
 * bulk add, update and remove on Recipient entities.
 */
using Quaritro.Persistence.Services;
using Postcard.Mobile.Client.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface IRecipientService : IEntityService<int, Recipient>
    {
        /// <summary>
        /// deleted defaults to false on every listing overload that takes it.
        /// </summary>
        Task<List<RecipientItemViewModel>> GetAllAsync(bool deleted = false, CancellationToken cancellationToken = default);
        Task<List<RecipientItemViewModel>> GetAllForCardAsync(Card card, bool deleted = false, CancellationToken cancellationToken = default);
        Task<List<RecipientItemViewModel>> GetAllForCardAsync(int cardId, bool deleted = false, CancellationToken cancellationToken = default);
        Task<List<RecipientItemViewModel>> GetAllAsync(List<string> contactIds, CancellationToken cancellationToken = default);
        /// <summary>
        /// From here down, no method accepts a cancellation token, unlike the listing methods
        /// above.
        /// </summary>
        Task<Recipient> GetAsync(int id);
        Task AddAsync(Recipient recipient);
        Task AddRangeAsync(List<Recipient> recipients);
        Task UpdateAsync(Recipient recipient);
        Task RemoveAsync(int id);
        Task RemoveRangeAsync(List<int> ids);
    }
}
