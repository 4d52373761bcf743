/*
 * Declares two parameterless requests, SignIn and SignUp, for the implementer to route.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.SignIn;

public interface ISignInWelcomeCrossControllerDelegate
{
    public void SignIn();

    public void SignUp();
}
