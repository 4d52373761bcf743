/*
 * Declares resend and payment-check handlers, and each one receives the EndUploadViewModel it
 * should act on.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Upload;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Upload;

public interface IEndUploadViewModelDelegate
{
    public void OnResendCard(EndUploadViewModel viewModel);

    public void OnCheckPaymentProcess(EndUploadViewModel viewModel);
}
