/*
 * Two exported, history-less activities receive VIEW intents on the app's custom scheme and route
 * them onward. AppLinkActivity handles the "video" host. It asks the Bolts AppLinks helper for a
 * target URL and opens a video web view with it, or the home screen when there is none.
 * DeeplinkActivity handles the "link" and "applinks" hosts and hands the URI, converted to a
 * System.Uri, to the app link handler service. For "applinks" it always closes itself before
 * handing off. For "link" it closes only when the handler reports the URL was not handled.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension;
using Postcard.Mobile.Client.Sydatia.Android.App.Navigation;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Uri = Android.Net.Uri;
using Bolts;
using Quaritro.Xamarin.CrossPlatform;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Link
{
    [Activity(Exported = true, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter(
        new[] { Intent.ActionView },
        DataScheme = "be.sydatia.mobilepostcard",
        DataHosts = new[] { "video" },
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }
    )]
    public class AppLinkActivity : global::Android.App.Activity
    {
        private IApplicationNavigationService? _applicationNavigationService;

        // Resolved on first access and cached in the field, so the locator is queried at most once
        // per activity instance.
        protected IApplicationNavigationService ApplicationNavigationService =>
            _applicationNavigationService ??= ServiceLocator.Current.GetService<IApplicationNavigationService>();


        protected override void OnCreate(global::Android.OS.Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // A null result means the intent carried no target URL and falls through to the home
            // screen.
            var targetUrl = AppLinks.GetTargetUrl(Intent);
            if (targetUrl != null)
            {
                // ActivityFlags.None adds no extra flags. Since the activity is declared
                // NoHistory, it does not stay on the back stack once the next screen takes over.
                ApplicationNavigationService.OpenVideoWebview(this, targetUrl.ToString(), ActivityFlags.None);
            }
            else
            {
                ApplicationNavigationService.OpenHome(this);
            }
        }
    }

    [Activity(Exported = true, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter(
        new[] { Intent.ActionView },
        DataScheme = "be.sydatia.mobilepostcard",
        DataHosts = new[] { "link", "applinks" },
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }
    )]
    public class DeeplinkActivity : global::Android.App.Activity
    {
        // Unlike the cached property in AppLinkActivity, this queries the locator on every access.
        private IAppLinkHandlerService AppLinkHandlerService => ServiceLocator.Current.GetService<IAppLinkHandlerService>();

        protected override void OnCreate(global::Android.OS.Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var uri = Intent.Data;
            // An intent without data cannot be routed, so the activity just closes.
            if (uri == null)
            {
                Finish();
                return;
            }

            // The ordinal comparison requires an exact, case-sensitive match on "applinks". Any
            // other host goes to the branch below.
            if (uri.Host is not null && uri.Host.Equals("applinks", System.StringComparison.Ordinal))
            {
                // As task root there is no screen beneath to return to, so the activity finishes;
                // otherwise OnBackPressed pops it. This runs before OpenUrl, and OpenUrl's return
                // value is ignored on this path.
                if (IsTaskRoot)
                {
                    Finish();
                }
                else
                {
                    OnBackPressed();
                }
                AppLinkHandlerService.OpenUrl(uri.ToCSharpUri());
                return;
            }

            var url = uri.ToCSharpUri();

            // A true result leaves the activity in place for NoHistory to drop. A false result
            // closes it the same way as the applinks branch.
            if (!AppLinkHandlerService.OpenUrl(url))
            {
                if (IsTaskRoot)
                {
                    Finish();
                }
                else
                {
                    OnBackPressed();
                }
            }
        }
    }
}
