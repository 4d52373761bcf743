/*
 * Decides how the web view treats each URL it is about to load, and supplies the cookie and
 * headers for the first load. ShouldStartLoadRequestForStringUrl tests the URL against the
 * Bancontact scheme, the app's own package-name scheme and several path patterns, in a fixed order
 * where the first match wins. Some matches are handed to the delegate, and the method returns a
 * UrlHandlerResult telling the web view to continue, cancel or redirect. Delegate calls for the
 * card-sent and credits-payment endings are posted to the UI thread through DispatcherHelper. The
 * delegate is held weakly, while the controller makes itself the delegate of whichever view model
 * it is given.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Platform;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Webview;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Webview
{
    public class WebviewCrossController : BaseCrossController<WebviewViewModel>, IWebviewViewModelDelegate
    {
        /// <summary>
        /// Weak reference, so the controller does not keep its delegate alive; once the delegate is
        /// collected, Delegate reads as null.
        /// </summary>
        private WeakReference<IWebviewCrossControllerDelegate> _weakDelegate;

        private static string SchemeBancontact => "BEPGenApp";
        private static string SchemeMobilePostcard => AppInfo.PackageName;
        private static Regex BancontactUrlRegex => new Regex("BEPGenApp:\\/\\/DoTx\\/?\\?TransId=(.*?)\\/?$", RegexOptions.IgnoreCase);

        private ICookieStore CookieStore { get; }
        private IUserInfosSettings UserInfosSettings { get; }
        private IDispatcherHelper DispatcherHelper { get; }
        private IOrderSettings OrderSettings { get; }
        private ICrashTrackerService Crashes { get; }
        private IUserAgentService UserAgentService { get; }

        public IWebviewCrossControllerDelegate Delegate
        {
            // Returns null when no delegate was ever set or the target has been collected.
            get
            {
                IWebviewCrossControllerDelegate myDelegate = null;
                _weakDelegate?.TryGetTarget(out myDelegate);
                return myDelegate;
            }
            set => _weakDelegate = new WeakReference<IWebviewCrossControllerDelegate>(value);
        }

        public override WebviewViewModel ViewModel
        {
            get => base.ViewModel;
            // Unhooks the previous view model first, so it no longer calls back into this
            // controller. Assigning the same instance does nothing.
            set
            {
                if (base.ViewModel == value) return;

                if (base.ViewModel != null)
                {
                    base.ViewModel.Delegate = null;
                }

                base.ViewModel = value;

                if (value == null) return;

                ViewModel.Delegate = this;
            }
        }

        private string Url { get; set; }

        public WebviewCrossController(ICookieStore cookieStore,
            IUserInfosSettings userInfosSettings,
            IOrderSettings orderSettings,
            IDispatcherHelper dispatcherHelper,
            IUserAgentService userAgentService,
            ICrashTrackerService crashes)
        {
            CookieStore = cookieStore;
            UserInfosSettings = userInfosSettings;
            DispatcherHelper = dispatcherHelper;
            OrderSettings = orderSettings;
            UserAgentService = userAgentService;
            Crashes = crashes;
        }

        /// <summary>
        /// The checks run in order and the first match wins. For example, a path ending in
        /// /MyAccount is handled as a credits-payment end even if the URL also contains #home. new
        /// Uri throws on a relative or malformed string.
        /// </summary>
        public UrlHandlerResult ShouldStartLoadRequestForStringUrl(string url)
        {
            var uri = new Uri(url);
            if (uri.Scheme.Equals(SchemeBancontact, StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    // If the regex does not match, the URL is passed on unchanged.
                    var rawUrl = url;
                    var matches = BancontactUrlRegex.Matches(url);
                    if (matches.Any())
                    {
                        rawUrl = $"{SchemeBancontact}://DoTx?TransId={matches[0].Groups[1].Value}";
                    }

                    return Delegate.HandleBancontact(new Uri(rawUrl));
                }
                catch (Exception exception)
                {
                    // If normalising fails, the error is tracked and the delegate still gets the
                    // original URI.
                    Crashes.TrackError(exception);
                    return Delegate.HandleBancontact(uri);
                }
            }

            // The app's own scheme equals its package name, so links back into the app go to the
            // delegate's app-link handling.
            if (uri.Scheme.Equals(SchemeMobilePostcard, StringComparison.InvariantCultureIgnoreCase))
            {
                return Delegate.HandleAppLink(uri);
            }

            if (uri.LocalPath.EndsWith("/Ogone/ResultRedirection", StringComparison.InvariantCultureIgnoreCase))
            {
                // Tells the web view to load the URL carried in the "url" query parameter instead
                // of this page.
                return UrlHandlerResult.Redirect(uri.ParseQueryString()["url"]);
            }

            if (uri.LocalPath.EndsWith("/MyAccount", StringComparison.InvariantCultureIgnoreCase))
            {
                return HandleCreditsPaymentEndUrl(uri);
            }

            if (uri.LocalPath.IndexOf("/Card/Detail/", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return HandleCardSendedEndUrl(uri);
            }

            if (uri.LocalPath.IndexOf("/Card/Pay/", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return HandlerOrderId(uri);
            }

            // These two checks look at the whole URL string, fragment included, while the checks
            // above look only at LocalPath.
            if (url.IndexOf("#home", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return UrlHandlerResult.Cancel();
            }

            // Only the plain-http form of this host is matched; an https URL falls through to
            // Continue.
            if (url.IndexOf("#menu", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                url.StartsWith("http://www.sydatia.be", StringComparison.InvariantCultureIgnoreCase))
            {
                return UrlHandlerResult.Cancel();
            }

            return UrlHandlerResult.Continue();
        }

        /// <summary>
        /// Reads the send result from the query and posts it to the delegate on the UI thread. The
        /// page itself keeps loading.
        /// </summary>
        private UrlHandlerResult HandleCardSendedEndUrl(Uri uri)
        {
            double credits;

            var query = uri.ParseQueryString();

            var state = query["state"];
            // When the value is missing or unparsable, credits stays 0. The cast below truncates,
            // so "12.75" becomes 12.
            double.TryParse(query["remainingcreditsdecimal"], NumberStyles.Float, CultureInfo.InvariantCulture, out credits);
            var password = query["password"];
            var phoneId = query["phoneid"];
            var newPhoneId = query["newphoneid"];
            // The order id is the last path segment: "/Card/Detail/123" gives "123", while a
            // trailing slash would give "123/".
            var orderId = uri.Segments.LastOrDefault();

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                Delegate.RedirectToEndCardSended(
                    PaymentStateHelper.PaymentStateForString(state),
                    (int)credits,
                    orderId,
                    password,
                    phoneId,
                    newPhoneId
                );
            });

            return UrlHandlerResult.Continue();
        }

        /// <summary>
        /// For "/Card/Pay/456" this caches an Order with id "456" and the view model's current card
        /// ids, then lets the page load.
        /// </summary>
        private UrlHandlerResult HandlerOrderId(Uri uri)
        {
            var lastSegment = uri.Segments.LastOrDefault();

            if (!string.IsNullOrEmpty(lastSegment))
            {
                OrderSettings.CachedOrder = new Order()
                {
                    OrderId = lastSegment,
                    CardIds = ViewModel.CardIds
                };
            }

            return UrlHandlerResult.Continue();
        }

        /// <summary>
        /// Drops the cached user infos and posts the redirect to the UI thread. It returns Cancel,
        /// so the web view does not load the account page itself.
        /// </summary>
        private UrlHandlerResult HandleCreditsPaymentEndUrl(Uri uri)
        {
            UserInfosSettings.CachedUserInfos = null;

            DispatcherHelper.CheckBeginInvokeOnUI(() => { Delegate.RedirectToEndCreditsPayement(); });
            return UrlHandlerResult.Cancel();
        }

        /// <summary>
        /// Stores the URL and reads the stored cookie. It then posts the URL, the cookie value
        /// (null when the store returns none) and the headers to the delegate on the UI thread.
        /// </summary>
        public async Task OnStartLoadUrlAsync(string url)
        {
            Url = url;

            var coo = await CookieStore.RetrieveAsync();

            var cookie = coo;
            // Sends the app version, platform, user agent and device OS version with the request.
            var headers = new System.Collections.Generic.Dictionary<string, string>
            {
                {
                    "X-AppVersion",
                    VersionTracking.CurrentVersion
                },
                {
                    "X-Platform",
                    DeviceInfo.Platform.ToString()
                },
                {
                    "User-Agent", UserAgentService.UserAgent
                },
                {
                    "X-DeviceVersion",
                    DeviceInfo.Version.ToString()
                }
            };

            DispatcherHelper.CheckBeginInvokeOnUI(() => { Delegate.SendOnLoaded(Url, cookie?.Cookie, headers); });
        }
    }

    /// <summary>
    /// Immutable result built only through the factory methods. RedirectUrl is set only by Redirect
    /// and OpenScheme and stays null for Continue and Cancel.
    /// </summary>
    public class UrlHandlerResult
    {
        public string RedirectUrl { get; }
        public UrlHandlerResultStatus Status { get; }

        private UrlHandlerResult(UrlHandlerResultStatus status, string redirectUrl = null)
        {
            RedirectUrl = redirectUrl;
            Status = status;
        }

        public static UrlHandlerResult Continue()
        {
            return new UrlHandlerResult(UrlHandlerResultStatus.Continue);
        }

        public static UrlHandlerResult Redirect(string redirectUrl)
        {
            return new UrlHandlerResult(UrlHandlerResultStatus.Redirect, redirectUrl);
        }

        public static UrlHandlerResult Cancel()
        {
            return new UrlHandlerResult(UrlHandlerResultStatus.Cancel);
        }

        public static UrlHandlerResult OpenScheme(string urlScheme)
        {
            return new UrlHandlerResult(UrlHandlerResultStatus.OpenScheme, urlScheme);
        }
    }
}
