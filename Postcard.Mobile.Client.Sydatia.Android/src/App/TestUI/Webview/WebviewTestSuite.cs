/*
 * Registers four cases for the webview screen that differ only in the Url set on the view model:
 * two custom-scheme addresses and two https addresses with query parameters.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Webview;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Webview;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Webview;

public class WebviewTestSuite : UITestSuiteActivity<WebviewActivity, WebviewViewModel>
{
    public WebviewTestSuite()
    {
        Name = "Webview";
        Add("bancontact",() => new WebviewViewModel
        {
            Url = "bepgenapp://test"
        });
        Add("AppLink",() => new WebviewViewModel
        {
            Url = "be.sydatia.mobilepostcard://test"
        });
        // Both https cases use the same host and differ in path and query parameters.
        Add("CreditsPayement",() => new WebviewViewModel
        {
            Url = "https://test.be/order/ogone/return/customer?status=9"
        });
        Add("CardSended",() => new WebviewViewModel
        {
            Url = "https://test.be/card/detail?state=1&remainingcreditsdecimal=1.0&password=thepassword&phoneId=thephoneid"
        });
    }
}
