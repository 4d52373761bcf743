/*
 * Sign-on view model actions: cancellable asynchronous sign-in and logout.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface ISingleSignOnViewModelDelegate
    {
        Task AuthenticateAsync(CancellationToken cancellationToken);

        Task LogoutAsync(CancellationToken cancellationToken);
    }
}
