/*
 * Declares the sign-in outcomes: success, wrong credentials and other login errors, each error
 * with a message, and no internet.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.SignIn;

public interface ISignInCrossControllerDelegate
{
    public void OnLoginSuccess();

    public void OnWrongCredentials(string error);

    public void OnLoginError(string error);

    public void OnNoInternet();
}
