/*
 * Payment outcomes. Refused is 0, so default(PaymentState) reads as Refused.
 */
namespace Postcard.Mobile.Client.Core.Models
{
    public enum PaymentState
    {
        Refused,
        Paid,
        Canceled,
        Unknown
    }
}
