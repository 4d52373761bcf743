/*
 * A single confirm-click callback from the credit transfer view model.
 */
namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface ICreditsTransferViewModelDelegate
    {
        void OnConfirmClick();
    }
}
