/*
 * Sits between a webview view model and a platform delegate, deciding what happens to each URL the
 * webview is about to load and supplying the cookie and headers when a load starts.
 * ShouldStartLoadRequestForStringUrl tests the URL against a fixed sequence of rules and returns
 * the result of the first rule that matches. If none match, loading continues. Some rules also
 * have side effects: they clear cached user infos, cache an order built from the view model's card
 * ids, or post a delegate call to the UI thread. The delegate is reached through a weak reference,
 * and the view model setter points the view model's own delegate back at this controller.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Extensions;
using Postcard.Mobile.Client.Core.Helpers;
using Postcard.Mobile.Client.Core.Platform;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.Webview;

namespace Postcard.Mobile.Client.Core.CrossControllers.Webview
{
    public class WebviewCrossController : BaseCrossController<WebviewViewModel>, IWebviewViewModelDelegate
    {
        /// <summary>
        /// Because the delegate is held weakly, this controller does not keep the platform object
        /// alive.
        /// </summary>
        private WeakReference<IWebviewCrossControllerDelegate> _weakDelegate;

        private ICookieStore CookieStore { get; }

        private IUserInfosSettings UserInfosSettings { get; }

        private IDispatcherHelper DispatcherHelper { get; }

        private IOrderSettings OrderSettings { get; }

        private ICrashTrackerService Crashes { get; }

        private IUserAgentService UserAgentService { get; }

        public IWebviewCrossControllerDelegate Delegate
        {
            get
            {
                // The getter returns null before any delegate is set and after the target has been
                // collected.
                IWebviewCrossControllerDelegate del = null;
                _weakDelegate?.TryGetTarget(out del);
                return del;
            }
            set => _weakDelegate = new WeakReference<IWebviewCrossControllerDelegate>(value);
        }

        public override WebviewViewModel ViewModel
        {
            get => base.ViewModel;
            // The setter does nothing if the same instance is assigned again. Otherwise it
            // detaches the previous view model from this controller before replacing it, so the
            // old view model stops calling back here. Assigning null leaves no view model
            // attached.
            set
            {
                if (ViewModel == value)
                {
                    return;
                }

                if (ViewModel != null)
                {
                    ViewModel.Delegate = null;
                }

                base.ViewModel = value;

                if (value == null)
                {
                    return;
                }

                ViewModel.Delegate = this;
            }
        }

        /// <summary>
        /// Holds the URL most recently passed to OnStartLoadUrlAsync.
        /// </summary>
        private string Url { get; set; }

        private static string SchemeBancontact => "BEPGenApp";

        private static string SchemeMobilePostcard => AppInfo.PackageName;

        private static Regex BancontactUrlRegex
       => new Regex($"{SchemeBancontact}:\\/\\/DoTx\\/?\\?TransId=(.*?)\\/?$", RegexOptions.IgnoreCase);

        public WebviewCrossController(ICookieStore cookieStore, IUserInfosSettings userInfosSettings, IOrderSettings orderSettings, IDispatcherHelper dispatcherHelper, IUserAgentService userAgentService, ICrashTrackerService crashes)
        {
            CookieStore = cookieStore;
            UserInfosSettings = userInfosSettings;
            DispatcherHelper = dispatcherHelper;
            OrderSettings = orderSettings;
            UserAgentService = userAgentService;
            Crashes = crashes;
        }

        /// <summary>
        /// The rules are checked in order and the first match wins, so a URL that matches several
        /// rules is handled by the earliest one.
        /// </summary>
        public UrlHandlerResult ShouldStartLoadRequestForStringUrl(string url)
        {
            Uri uri = new Uri(url);

            if (uri.Scheme.Equals(SchemeBancontact, StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    MatchCollection matches = BancontactUrlRegex.Matches(url);

                    if (matches.Any())
                    {
                        // FIX BAD ATTACH OF ALIPAY IN BANCONTACT URL
                        var tmp = SchemeBancontact + "://DoTx?TransId=";
                        var fixedUrl = tmp + matches[0].Groups[1].Value;

                        return Delegate.HandleBancontact(new Uri(fixedUrl));
                    }

                    // When the regex does not match, the delegate receives the original URI
                    // unchanged.
                    return Delegate.HandleBancontact(uri);
                }
                catch (Exception e)
                {
                    // A failure while matching or while building the rebuilt Uri is recorded, and
                    // the original URI is used as a fallback.
                    Crashes.TrackError(e);
                    return Delegate.HandleBancontact(uri);
                }
            }

            // The app's own scheme is its package name, so links into this app go to the
            // delegate's app-link handling.
            if (uri.Scheme.Equals(SchemeMobilePostcard, StringComparison.InvariantCultureIgnoreCase))
            {
                return Delegate.HandleAppLink(uri);
            }

            if (uri.LocalPath.EndsWith("/Ogone/ResultRedirection", StringComparison.InvariantCultureIgnoreCase))
            {
                // The webview is redirected to the value of the "url" query parameter of the
                // redirection page.
                return UrlHandlerResult.Redirect(uri.ParseQueryString()["url"]);
            }

            if (uri.LocalPath.EndsWith("/MyAccount", StringComparison.InvariantCultureIgnoreCase))
            {
                return HandleCreditsPaymentEndUrl(uri);
            }

            // Card detail pages report the end of a card send; the Card/Pay rule after this one
            // only caches the order.
            if (uri.LocalPath.IndexOf("/Card/Detail/", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return HandleCardSendedEndUrl(uri);
            }

            // CANCEL CASE
            if (uri.LocalPath.IndexOf("/Card/Pay/", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return HandlerOrderId(uri);
            }

            // CLOSE CASE
            if (url.IndexOf("#home", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return UrlHandlerResult.Cancel();
            }

            // CLOSE CASE
            if (url.IndexOf("#menu", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                url.StartsWith("http://www.postal-operator.example", StringComparison.InvariantCultureIgnoreCase))
            {
                return UrlHandlerResult.Cancel();
            }

            // Any URL that no rule matches loads normally.
            return UrlHandlerResult.Continue();
        }

        /// <summary>
        /// Reads the outcome of a card send from the query string. The credits value is parsed as a
        /// double and truncated to int, so "12.75" gives 12, and an unparsable or missing value
        /// gives 0. The order id is the last path segment, so "/Card/Detail/123" gives "123". The
        /// delegate call is posted to the UI thread, and loading continues.
        /// </summary>
        private UrlHandlerResult HandleCardSendedEndUrl(Uri uri)
        {
            var q = uri.ParseQueryString();
            var state = q["state"];
            double.TryParse(q["remainingcreditsdecimal"], out var credits);
            var password = q["password"];
            var phoneId = q["phoneid"];
            var newPhoneId = q["newphoneid"];
            var orderId = uri.Segments.LastOrDefault();
            DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.RedirectToEndCardSended(state.PaymentStateForString(),
                                                                                         (int)credits, orderId, password, phoneId,
                                                                                         newPhoneId));
            return UrlHandlerResult.Continue();
        }

        /// <summary>
        /// Caches the order only when the last path segment is non-empty. The card ids come from
        /// the current ViewModel, so a view model must be attached by this point.
        /// </summary>
        private UrlHandlerResult HandlerOrderId(Uri uri)
        {
            var orderId = uri.Segments.LastOrDefault();
            if (!string.IsNullOrEmpty(orderId))
            {
                OrderSettings.CachedOrder = new Models.Order { OrderId = orderId, CardIds = ViewModel.CardIds };
            }

            return UrlHandlerResult.Continue();
        }

        /// <summary>
        /// Drops the cached user infos and posts the redirect to the UI thread. It returns Cancel,
        /// so the account page itself is not loaded in the webview.
        /// </summary>
        private UrlHandlerResult HandleCreditsPaymentEndUrl(Uri uri)
        {
            UserInfosSettings.CachedUserInfos = null;
            DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.RedirectToEndCreditsPayement());
            return UrlHandlerResult.Cancel();
        }

        /// <summary>
        /// Stores the URL, awaits the stored cookie, and builds the app version, platform and
        /// user-agent headers. It then hands all three to the delegate on the UI thread. When no
        /// cookie is stored, a null cookie string is passed.
        /// </summary>
        public async System.Threading.Tasks.Task OnStartLoadUrlAsync(string url)
        {
            Url = url;
            PostCookie cookieStored = await CookieStore.RetrieveAsync();
            var cookie = cookieStored;
            var headers = new System.Collections.Generic.Dictionary<string, string>()
            {
                {"X-AppVersion", VersionTracking.CurrentVersion},
                {"X-Platform", DeviceInfo.Platform.ToString()},
                {"User-Agent", UserAgentService.UserAgent}
            };
            DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.SendOnLoaded(Url, cookie?.Cookie, headers));
        }
    }
}
