/*
 * Password recovery outcomes: an invalid email with error text, success, failure, and no internet.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface IPasswordRecoveryCrossControllerDelegate
    {
        void OnInvalidEmail(string error);
        void OnRecoverySuccess();
        void OnRecoveryFailed();
        void OnNoInternet();
    }
}
