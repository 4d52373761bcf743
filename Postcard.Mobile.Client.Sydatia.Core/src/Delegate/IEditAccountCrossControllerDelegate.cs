/*
 * Edit account outcomes and navigation: cancel, saved, return address, CGU at a URL, and no
 * internet.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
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
