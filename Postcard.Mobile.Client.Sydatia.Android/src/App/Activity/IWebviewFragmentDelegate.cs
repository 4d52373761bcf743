/*
 * Declares what a webview screen needs from its host: moving on after a card is sent or credits
 * are paid, and turning a Bancontact or app-link URI into a UrlHandlerResult.
 */
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Webview;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Credits;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.SignIn;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Webview;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity;

public interface IWebviewFragmentDelegate
{
    void RedirectToEndCardSended(PaymentState paymentState, double credits, string orderId, string password, string phoneId, string newPhoneId);
    void RedirectToEndCreditsPayement();
    UrlHandlerResult HandleBancontact(Uri uri);
    UrlHandlerResult HandleAppLink(Uri url);
}
