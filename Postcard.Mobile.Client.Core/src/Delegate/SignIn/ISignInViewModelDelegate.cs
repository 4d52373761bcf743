/*
 * Sign-in screen actions: an awaitable sign-in and a synchronous password-recovery request.
 */
namespace Postcard.Mobile.Client.Core.Delegate.SignIn;

public interface ISignInViewModelDelegate
{
    Task OnSignInClickAsync();
    void OnPasswordRecoveryClick();
}
