/*
 * Declares a single parameterless handler for an add-recipient click.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Recipients;

public interface IRecipientViewModelDelegate
{
    public void OnAddRecipientClick();
}
