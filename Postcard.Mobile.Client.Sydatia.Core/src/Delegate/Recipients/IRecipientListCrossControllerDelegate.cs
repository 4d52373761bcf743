/*
 * Declares the outward calls of a recipient list: opening contacts, closing, and passing a
 * List<RecipientItemViewModel> through OnSetCardRecipients.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Recipients;

public interface IRecipientListCrossControllerDelegate
{
    public void OpenContacts();

    public void OnClose();

    public void OnSetCardRecipients(List<RecipientItemViewModel> recipients);
}
