/*
 * Declares a logged-in check and a logout, both returning Task<bool>. ISydatiaLoginService extends
 * this interface with token login.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface ILoginService
{
    Task<bool> IsLoggedInAsync(CancellationToken cancellationToken = default);
    Task<bool> LogOutAsync(CancellationToken cancellationToken = default);
}
