/*
 * Declares the operations of a recipient list: opening contacts, closing, deleting a recipient by
 * int id, loading all recipients, and adding a list of recipients to a card.
 */
using System.Threading;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Recipients;

public interface IRecipientListViewModelDelegate
{
    public void OnOpenContacts();

    public void OnClose();

    public Task OnDeleteRecipientAsync(int recipientId);

    public Task<List<RecipientItemViewModel>> GetAllRecipientsAsync();

    /// <summary>
    /// This is the only method here that identifies the card, by cardId. The cancellationToken is
    /// optional and defaults to none.
    /// </summary>
    public Task AddRecipientsAsync(int cardId, List<RecipientItemViewModel> recipientItemViewModels, CancellationToken cancellationToken = default);
}
