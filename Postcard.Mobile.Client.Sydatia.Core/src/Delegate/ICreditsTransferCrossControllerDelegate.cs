/*
 * Outcomes of a credit transfer: an invalid email with its error, success, or failure.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface ICreditsTransferCrossControllerDelegate
    {
        void OnInvalidEmail(string error);

        void OnTransfertSuccess();

        void OnTransfertFailed();
    }
}
