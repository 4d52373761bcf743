/*
 * View-model side of the recipient list: navigation callbacks plus async calls to delete a
 * recipient by id, add recipients to a card id, and load all recipients.
 */
using Postcard.Mobile.Client.Core.ViewModels.Recipients;

namespace Postcard.Mobile.Client.Core.Delegate.Recipients
{
    public interface IRecipientListViewModelDelegate
    {
        void OnOpenContacts();
        void OnClose();
        Task OnDeleteRecipientAsync(int recipientId);
        Task AddRecipientsAsync(int cardId, List<RecipientItemViewModel> recipientItemViewModels, CancellationToken cancellationToken = default);
        Task<List<RecipientItemViewModel>> GetAllRecipientsAsync();
    }
}
