/*
 * Account callbacks for transfer credit, edit, cancel and no internet.
 */
namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface IAccountCrossControllerDelegate
    {
        void TransferCredit();
        void OnEdit();
        void OnCancel();
        void NoInternet();
    }
}
