/*
 * Account view model clicks for credit transfer, edit and cancel, plus a no-internet notice.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface IAccountViewModelDelegate
    {
        void OnTransferCreditClick();

        void OnEditClicked();

        void OnCancelClicked();

        void OnNoInternet();
    }
}
