/*
 * Upload view-model hooks: a cancellable preparation, and a cancellation that hands over the
 * CancellationTokenSource itself.
 */
namespace Postcard.Mobile.Client.Core.Delegate.Upload
{
    public interface IUploadViewModelDelegate
    {
        Task OnPrepareUploadAsync(CancellationToken cancellationToken = default);
        void OnUploadCancelled(CancellationTokenSource cancellationTokenSource);
    }
}
