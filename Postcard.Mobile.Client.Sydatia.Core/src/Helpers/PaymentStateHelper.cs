/*
 * Maps a payment state string to the enum, ignoring case, so "PAID" gives Paid. Any other text,
 * including an empty string, gives Unknown.
 */
using Postcard.Mobile.Client.Sydatia.Core.Models;

namespace Postcard.Mobile.Client.Sydatia.Core.Helpers;

public static class PaymentStateHelper
{
    public static PaymentState PaymentStateForString(string paymentState)
    {
        return paymentState.ToLower() switch
        {
            "refused" => PaymentState.Refused,
            "canceled" => PaymentState.Canceled,
            "paid" => PaymentState.Paid,
            _ => PaymentState.Unknown
        };
    }
}
