/*
 * Declares upload preparation, which takes an optional token, and cancellation, which receives the
 * CancellationTokenSource itself so the callee can call Cancel on it.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Upload;

public interface IUploadViewModelDelegate
{
    Task OnPrepareUploadAsync(CancellationToken cancellationToken = default);
    void OnUploadCancelled(CancellationTokenSource cancellationTokenSource);
}
