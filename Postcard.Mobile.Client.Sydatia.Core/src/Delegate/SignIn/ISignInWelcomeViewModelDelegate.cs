/*
 * Declares parameterless click handlers that match SignIn and SignUp.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.SignIn;

public interface ISignInWelcomeViewModelDelegate
{
    public void SignInClick();

    public void SignUpClick();
}
