/*
 * View model clicks for transfer credit, edit, cancel and no internet.
 */
namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface IAccountViewModelDelegate
    {
        void OnTransferCreditClick();
        void OnEditClicked();
        void OnCancelClicked();
        void OnNoInternet();
    }
}
