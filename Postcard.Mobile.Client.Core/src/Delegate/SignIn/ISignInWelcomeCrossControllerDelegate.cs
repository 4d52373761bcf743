/*
 * Welcome-screen controller entry points that choose between signing in and signing up.
 */
namespace Postcard.Mobile.Client.Core.Delegate.SignIn
{
    public interface ISignInWelcomeCrossControllerDelegate
    {
        void SignIn();

        void SignUp();
    }
}
