/*
 * Declares recipient data access on top of the generic int-keyed Recipient entity service. List
 * queries return RecipientItemViewModel items and can include deleted ones; single reads, writes
 * and removals work on raw entities or ids.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces
{
    public interface IRecipientService : Quaritro.Persistence.Services.IEntityService<int, Recipient>
    {
        Task<List<RecipientItemViewModel>> GetAllAsync(bool deleted = false, CancellationToken cancellationToken = default);
        Task<List<RecipientItemViewModel>> GetAllForCardAsync(Card card, bool deleted = false, CancellationToken cancellationToken = default);
        Task<List<RecipientItemViewModel>> GetAllForCardAsync(int cardId, bool deleted = false, CancellationToken cancellationToken = default);
        /// <summary>
        /// count defaults to 5 and comes after the token, so a caller that sets only count must
        /// name it, as in count: 10.
        /// </summary>
        Task<List<RecipientItemViewModel>> GetLastSendRecipientsAsync(CancellationToken cancellationToken = default, int count = 5);
        Task<Recipient> GetAsync(int id);
        Task AddAsync(Recipient recipient);
        Task AddRangeAsync(List<Recipient> recipients);
        Task UpdateAsync(Recipient recipient);
        Task RemoveAsync(int id);
        Task RemoveRangeAsync(List<int> ids);
    }
}
