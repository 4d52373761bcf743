/*
 * Declares a resend request and three payment outcome callbacks: paid, refused and canceled.
 * PaymentState.Unknown has no matching callback here.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Upload;

public interface IEndUploadCrossControllerDelegate
{
    public void ResendCard();
    public void OnProcessPaymentPaid();
    public void OnProcessPaymentRefused();
    public void OnProcessPaymentCanceled();
}
