/*
 * Confirm click from the credit transfer view model.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface ICreditsTransferViewModelDelegate
    {
        void OnConfirmClick();
    }
}
