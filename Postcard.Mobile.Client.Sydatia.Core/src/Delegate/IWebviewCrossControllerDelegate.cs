/*
 * Web view callbacks: a loaded page with its URL, cookie and headers; a redirect after a card send
 * with payment, credit, order, password and phone id data; a redirect after a credits payment; and
 * HandleBancontact and HandleAppLink, which map a URL to a handler result.
 */
using System;
using System.Collections.Generic;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Webview;
using Postcard.Mobile.Client.Sydatia.Core.Models;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface IWebviewCrossControllerDelegate
    {
        void SendOnLoaded(string url, string cookie, Dictionary<string, string> headers);

        void RedirectToEndCardSended(PaymentState paymentState, int credits, string orderId, string password, string phoneId, string newPhoneId);

        void RedirectToEndCreditsPayement();

        UrlHandlerResult HandleBancontact(Uri url);

        UrlHandlerResult HandleAppLink(Uri url);
    }
}
