/*
 * Edit account view model clicks for save, cancel, return address and CGU, plus a no-internet
 * notice.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface IEditAccountViewModelDelegate
    {
        void OnSaveClicked();

        void OnCancelClicked();

        void OnReturnAddressClicked();

        void OnConsultCGUClicked();

        void OnNoInternet();
    }
}
