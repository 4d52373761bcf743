/*
 * Turns app-link URLs into navigation calls on IAppLinkOpener. The URL's host selects the
 * handling. The "link" host maps a path word to a screen. The "applinks" host opens a URL carried
 * in the link's extras inside the webview. Any other host is rejected. The return value tells
 * whether the link was recognised. The "account" route settles its target screen later, on a
 * background task.
 */
using System;
using System.Web;
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.Postcard;
using Postcard.Mobile.Tools.AppLink;
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Core.Services
{
    public class AppLinkHandlerService : IAppLinkHandlerService
    {
        public AppLinkHandlerService(IAppLinkOpener appLinkOpener,
                                     ILoginService loginService,
                                     IDispatcherHelper dispatcherHelper,
                                     ICrashTrackerService crashes)
        {
            this.AppLinkOpener = appLinkOpener;
            this.LoginService = loginService;
            this.DispatcherHelper = dispatcherHelper;
            this.Crashes = crashes;
        }

        private ILoginService LoginService { get; }

        private IDispatcherHelper DispatcherHelper { get; }

        private IAppLinkOpener AppLinkOpener { get; }

        private ICrashTrackerService Crashes { get; }

        /// <summary>
        /// Only a null or malformed string is turned into a recorded error and false. Any other
        /// exception from the Uri overload propagates to the caller.
        /// </summary>
        public bool OpenUrl(string url)
        {
            try
            {
                var uri = new Uri(url);
                return this.OpenUrl(uri);
            }
            catch (Exception ex) when (ex is ArgumentNullException || ex is UriFormatException)
            {
                this.Crashes.TrackError(ex, null);
                return false;
            }
        }

        public bool OpenUrl(Uri uri)
        {
            var success = true;
            switch (uri.Host)
            {
                case "link":
                    var query = HttpUtility.ParseQueryString(uri.GetComponents(UriComponents.Query, UriFormat.UriEscaped));
                    var path = uri.GetComponents(UriComponents.Path, UriFormat.UriEscaped);
                    if (path == null) {
                        return false;
                    }
                    switch (path)
                    {
                        case "home":
                            this.AppLinkOpener.OpenHome();
                            break;
                        case "create":
                            var type = new PostcardCardTypeViewModel();
                            var typeString = string.Empty;
                            try
                            {
                                typeString = query["type"];
                            }
                            catch (KeyNotFoundException)
                            {
                                typeString = "photo";
                            }
                            // Only "multi-photo" selects the multi-photo card; any other value,
                            // including a missing one, opens a photo card.
                            switch (typeString)
                            {
                                case "multi-photo":
                                    type.Type = PostcardCardType.MultiPhoto;
                                    break;
                                default:
                                    type.Type = PostcardCardType.Photo;
                                    break;
                            }
                            this.AppLinkOpener.OpenPostCard(type);
                            break;
                        case "scan":
                            this.AppLinkOpener.OpenQRCodeScan();
                            break;
                        case "history":
                            this.AppLinkOpener.OpenHistory();
                            break;
                        case "faq":
                            this.AppLinkOpener.OpenFaq();
                            break;
                        case "login":
                            this.AppLinkOpener.OpenLogin();
                            break;
                        case "account":
                            // The login check runs on a background task, and this branch returns
                            // true without waiting for it. A failed check is recorded and treated
                            // as logged out. The chosen screen is opened on the UI thread.
                            Task.Run(async () =>
                            {
                                var isLoggedIn = false;
                                try
                                {
                                    isLoggedIn = await this.LoginService.IsLoggedInAsync(default(CancellationToken));
                                }
                                catch (Exception ex)
                                {
                                    this.Crashes.TrackError(ex, null);
                                }
                                this.DispatcherHelper.CheckBeginInvokeOnUI(() => {
                                    if (isLoggedIn)
                                    {
                                        this.AppLinkOpener.OpenAccount();
                                    }
                                    else
                                    {
                                        this.AppLinkOpener.OpenLogin();
                                    }
                                });
                            });
                            break;
                        case "credits":
                            this.AppLinkOpener.OpenCredits();
                            break;
                        case "buycredits":
                            // The complete link is passed on, query included.
                            this.AppLinkOpener.OpenBuyCredits(uri.AbsoluteUri);
                            break;
                        // An unrecognised path word makes the method return false.
                        default:
                            success = false;
                            break;
                    }
                    return success;

                case "applinks":
                    try
                    {
                        // The link must carry a "url" extra. If it is missing or null, control
                        // reaches the catch block, which records the error together with the full
                        // link and returns false.
                        var appLink = new AppLinkUrl(uri.AbsoluteUri);
                        if (appLink.Extras["url"] is null)
                        {
                            throw new NullReferenceException($"Bancontact payment failed to redirect url. URL={appLink.Extras["url"]}");
                        }

                        this.AppLinkOpener.OpenInWebview((string)appLink.Extras["url"]);
                    }
                    catch (Exception e)
                    {
                        Crashes.TrackError(e, new Dictionary<string, string>() { { "URL", uri.AbsoluteUri } });
                        success = false;
                    }
                    break;

                // Hosts other than "link" and "applinks" are not handled.
                default:
                    success = false;
                    break;
            }

            return success;
        }
    }
}
