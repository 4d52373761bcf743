/*
 * End-of-upload view-model callbacks. Resend, payment check and share each pass the
 * EndUploadViewModel itself, so the handler receives the originating view model; RatingAppCommand
 * takes nothing.
 */
using Postcard.Mobile.Client.Core.ViewModels.Upload;

namespace Postcard.Mobile.Client.Core.Delegate.Upload
{
    public interface IEndUploadViewModelDelegate
    {
        void OnResendCard(EndUploadViewModel viewModel);
        void RatingAppCommand();
        void OnCheckPaymentProcess(EndUploadViewModel viewModel);
        void OnShareOnFacebookButtonTapped(EndUploadViewModel viewModel);
    }
}
