/*
 * Routes app-link URIs to app screens through IAppLinkOpener. The string overload parses the URL,
 * tracking the error and returning false when it is null or malformed. The Uri overload branches
 * on the host: "link" picks a screen from the path, "applinks" forwards a Bancontact return link,
 * and any other host yields false. True means the link was recognised and handed on, not that a
 * screen opened. The "account" case decides asynchronously and returns true before knowing where
 * it will go.
 */
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using Postcard.Mobile.Tools.AppLink;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    public class AppLinkHandlerService : IAppLinkHandlerService
    {
        private ILoginService LoginService { get; }
        private IDispatcherHelper DispatcherHelper { get; }
        private IAppLinkOpener AppLinkOpener { get; }
        private ICrashTrackerService Crashes { get; }
        public AppLinkHandlerService(IAppLinkOpener appLinkOpener, ILoginService loginService, IDispatcherHelper dispatcherHelper, ICrashTrackerService crashes)
        {
            AppLinkOpener = appLinkOpener;
            LoginService = loginService;
            DispatcherHelper = dispatcherHelper;
            Crashes = crashes;
        }
        public bool OpenUrl(string url)
        {
            try
            {
                var uri = new Uri(url);
                return OpenUrl(uri);
            }
            catch (Exception ex) when (ex is ArgumentNullException || ex is UriFormatException)
            {
                Crashes.TrackError(ex);
                return false;
            }
        }

        public bool OpenUrl(Uri uri)
        {
            bool result = true;
            string host = uri.Host;
            if (host.Equals("link"))
            {
                var query = HttpUtility.ParseQueryString(uri.GetComponents(UriComponents.Query, UriFormat.UriEscaped));
                string path = uri.GetComponents(UriComponents.Path, UriFormat.UriEscaped);
                if (path == null) { return false; }
                else if (path.Equals("home"))
                {
                    AppLinkOpener.OpenHome();
                }
                else if (path.Equals("create"))
                {
                    PostcardCardTypeViewModel postcardType = new PostcardCardTypeViewModel();
                    string type = string.Empty;
                    try
                    {
                        // A missing type defaults to "photo". Anything other than exactly
                        // "multi-photo" opens a single-photo card.
                        type = query["type"] ?? "photo";
                    }
                    catch (System.Collections.Generic.KeyNotFoundException)
                    {
                        type = "photo";
                    }
                    if (type.Equals("multi-photo"))
                    {
                        postcardType.Type = PostcardCardType.MultiPhoto;
                    }
                    else
                    {
                        postcardType.Type = PostcardCardType.Photo;
                    }
                    AppLinkOpener.OpenPostCard(postcardType);
                }
                else if (path.Equals("scan"))
                {
                    AppLinkOpener.OpenQRCodeScan();
                }
                else if (path.Equals("history"))
                {
                    AppLinkOpener.OpenHistory();
                }
                else if (path.Equals("faq"))
                {
                    AppLinkOpener.OpenFaq();
                }
                else if (path.Equals("login"))
                {
                    AppLinkOpener.OpenLogin();
                }
                else if (path.Equals("account"))
                {
                    // Runs in the background: it checks the login state off the UI thread, then
                    // opens the account or the login screen on the UI thread. Failures are only
                    // tracked, and the method has already returned true.
                    _ = Task.Run(async () =>
                    {
                        try
                        {
                            var isLoggedIn = await LoginService.IsLoggedInAsync();
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                if (isLoggedIn)
                                {
                                    AppLinkOpener.OpenAccount();
                                }
                                else
                                {
                                    AppLinkOpener.OpenLogin();
                                }
                            });
                        }
                        catch (Exception ex)
                        {
                            Crashes.TrackError(ex);
                        }
                    });
                }
                else if (path.Equals("credits"))
                {
                    AppLinkOpener.OpenCredits();
                }
                else if (path.Equals("buycredits"))
                {
                    // Passes the whole link, not just its query, to the buy-credits screen.
                    AppLinkOpener.OpenBuyCredits(uri.AbsoluteUri);
                }
                else
                {
                    result = false;
                }
                return result;
            }
            // The link is accepted only if its "url" extra is non-null. A null value is turned
            // into an exception, so it is tracked together with the full URL and the result
            // becomes false.
            if (host.Equals("applinks"))
            {
                try
                {
                    AppLinkUrl appLinkUrl = new AppLinkUrl(uri.AbsoluteUri);
                    var urlStr = appLinkUrl.Extras["url"];
                    if (urlStr == null)
                    {
                        throw new NullReferenceException($"Bancontact payment failed to redirect url. URL={urlStr}");
                    }
                    else
                    {
                        // The opener receives the whole applinks URI, not the extracted url extra.
                        AppLinkOpener.OpenBCMC(uri.AbsoluteUri);
                    }
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex, new Dictionary<string, string>()
                    {
                        {"URL",uri.AbsoluteUri}
                    });
                    result = false;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }
    }
}
