/*
 * Recipient-list controller callbacks: open contacts, close, and receive the chosen recipients as
 * a list.
 */
using Postcard.Mobile.Client.Core.ViewModels.Recipients;

namespace Postcard.Mobile.Client.Core.Delegate.Recipients
{
    public interface IRecipientListCrossControllerDelegate
    {
        void OpenContacts();
        void OnClose();
        void OnSetCardRecipients(List<RecipientItemViewModel> recipients);
    }
}
