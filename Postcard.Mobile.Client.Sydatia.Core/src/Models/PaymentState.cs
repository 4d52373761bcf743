/*
 * Members are numbered 0 to 3 in order, so default(PaymentState) is Refused, not Unknown.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Models;

public enum PaymentState
{
    Refused,
    Paid,
    Canceled,
    Unknown
}
