/*
 * Navigation callbacks from the account screen: credit transfer, edit, cancel, and no internet.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface IAccountCrossControllerDelegate
    {
        void TransferCredit();

        void OnEdit();

        void OnCancel();

        void NoInternet();
    }
}
