/*
 * Welcome-screen view-model callbacks for the sign-in and sign-up buttons.
 */
namespace Postcard.Mobile.Client.Core.Delegate.SignIn;

public interface ISignInWelcomeViewModelDelegate
{
    void SignInClick();
    void SignUpClick();
}
