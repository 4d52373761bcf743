/*
 * Credit transfer outcomes: an invalid email with error text, success, or failure.
 */
namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface ICreditsTransferCrossControllerDelegate
    {
        void OnInvalidEmail(string error);
        void OnTransfertSuccess();
        void OnTransfertFailed();
    }
}
