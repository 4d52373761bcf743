/*
 * Edit account callbacks: cancel, saved, return address, open the CGU at a URL, and no internet.
 */
namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface IEditAccountCrossControllerDelegate
    {
        void OnCancel();
        void OnSaved();
        void OnReturnAddress();
        void OnConsultCGU(string url);
        void NoInternet();
    }
}
