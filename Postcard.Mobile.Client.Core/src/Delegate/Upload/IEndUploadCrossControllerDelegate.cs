/*
 * Post-upload controller actions: resend, one callback for each of PaymentState's four values, an
 * awaitable share, and app rating.
 */
namespace Postcard.Mobile.Client.Core.Delegate.Upload
{
    public interface IEndUploadCrossControllerDelegate
    {
        void ResendCard();
        void OnProcessPaymentPaid();
        void OnProcessPaymentRefused();
        void OnProcessPaymentCanceled();
        void OnProcessPaymentUnknown();
        Task OnShareOnFacebookAsync();
        void RateApp();
    }
}
