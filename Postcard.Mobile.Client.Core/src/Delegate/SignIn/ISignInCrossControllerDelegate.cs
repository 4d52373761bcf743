/*
 * Sign-in outcomes; wrong credentials and other login errors arrive as separate callbacks, each
 * with a message.
 */
namespace Postcard.Mobile.Client.Core.Delegate.SignIn;

public interface ISignInCrossControllerDelegate
{
    void OnLoginSuccess();
    void OnPasswordRecovery();
    void OnWrongCredentials(string error);
    void OnLoginError(string error);
    void OnNoInternet();
}
