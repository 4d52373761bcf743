/*
 * Loading runs in a fixed order. When the view is made, the client and the controller's delegate
 * are set, and only then is the view model's start command run. The controller answers through
 * SendOnLoaded with the address, an optional cookie and the headers for the first load. Every
 * later navigation in the page goes through Client to the controller, and outcomes and outside
 * links are passed up to the host activity.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Webkit;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Webview;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Webview;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Webview;
using Uri = Android.Net.Uri;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Webview
{
    // A server page (payment, top-up) in a web view: the cross controller reads each address the page goes to, and the host activity (IWebviewFragmentDelegate) hears where the payment ended.
    public class WebviewFragment : MvcFragmentBase<WebviewViewModel, WebviewLocalizedModel, WebviewCrossController>, IWebviewCrossControllerDelegate
    {
        WebView WebView { get; set; }

        /// <summary>
        /// Null when the fragment has no activity or its activity does not implement
        /// IWebviewFragmentDelegate. The two redirect methods then do nothing.
        /// </summary>
        IWebviewFragmentDelegate Host => Activity as IWebviewFragmentDelegate;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_webview, container, false);
            WebView = view.FindViewById<WebView>(Resource.Id.webview);
            WebView.SetWebViewClient(new Client(this));
            Controller.Delegate = this;
            // Execute returns a cold observable, so the Subscribe call is what runs the request.
            // The delegate is set just above so the answer reaches this fragment.
            ViewModel.StartRequestCommand.Execute().Subscribe();
            return view;
        }

        public void SendOnLoaded(string url, string cookie, Dictionary<string, string> headers)
        {
            if (cookie != null)
            {
                // Stored before the load so the first request already carries the cookie.
                CookieManager.Instance.SaveCookie(Context, url, cookie);
            }

            // The headers go with this request only; later navigations in the page are made
            // without them.
            WebView.LoadUrl(url, headers);
        }

        /// <summary>
        /// The credits arrive as an int and are widened to double on the activity's side.
        /// </summary>
        public void RedirectToEndCardSended(PaymentState paymentState, int credits, string orderId, string password, string phoneId, string newPhoneId)
            => Host?.RedirectToEndCardSended(paymentState, credits, orderId, password, phoneId, newPhoneId);

        public void RedirectToEndCreditsPayement() => Host?.RedirectToEndCreditsPayement();

        public UrlHandlerResult HandleBancontact(System.Uri url) => Host.HandleBancontact(url);

        public UrlHandlerResult HandleAppLink(System.Uri url) => Host.HandleAppLink(url);

        // Each address the page goes to is the cross controller's to continue, redirect, cancel or hand to another app.
        class Client : WebViewClient
        {
            readonly WebviewFragment _fragment;

            public Client(WebviewFragment fragment) => _fragment = fragment;

            public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
            {
                var result = _fragment.Controller.ShouldStartLoadRequestForStringUrl(request.Url.ToString());
                switch (result.Status)
                {
                    case UrlHandlerResultStatus.Redirect:
                        // The page goes to the controller's address instead, and returning true
                        // stops the original load.
                        view.LoadUrl(result.RedirectUrl);
                        return true;
                    case UrlHandlerResultStatus.OpenScheme:
                        // The address goes to whichever app handles it, and the web view does not
                        // load it.
                        _fragment.Activity.StartActivity(new Intent(Intent.ActionView, Uri.Parse(result.RedirectUrl)));
                        return true;
                    // A Cancel result blocks the load. Any other status returns false, and the web
                    // view loads the address itself.
                    default:
                        return result.Status == UrlHandlerResultStatus.Cancel;
                }
            }
        }
    }
}
