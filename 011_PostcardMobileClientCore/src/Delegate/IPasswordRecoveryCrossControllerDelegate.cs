namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface IPasswordRecoveryCrossControllerDelegate
    {
        void OnInvalidEmail(string error);
        void OnRecoverySuccess();
        void OnRecoveryFailed();
        void OnNoInternet();
    }
}
