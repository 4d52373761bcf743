/*
 * Declares a single awaitable sign-in click handler that returns a Task.
 */
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.SignIn;

public interface ISignInViewModelDelegate
{
    public Task OnSignInClickAsync();
}
