/*
 * Implements IAppLinkOpener by turning each app-link action into an Android screen launch. Most
 * methods pass the application context, an optional view model or URL, and the flags NewTask and
 * ClearTop to a navigation service that is looked up lazily. The FAQ opens in a Chrome Custom Tab
 * instead. OpenBCMC takes its target address from the link's "url" extra. Only OpenBCMC catches
 * failures, and it sends them to the crash tracker instead of letting them reach the caller.
 */
using Android.Content;
using AndroidX.Browser.CustomTabs;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Android.App.Navigation;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Webview;
using System;
using AndroidX.Core.Content;
using Postcard.Mobile.Tools.AppLink;
using Quaritro.Xamarin.CrossPlatform;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Services
{
    public class AppLinkOpenerService : IAppLinkOpener
    {
        IApplicationNavigationService _applicationNavigationService;
        /// <summary>
        /// The service is cached after the first lookup that returns non-null; if the locator
        /// returns null, the next access looks it up again.
        /// </summary>
        protected IApplicationNavigationService ApplicationNavigationService => _applicationNavigationService ?? (_applicationNavigationService = ServiceLocator.Current.GetService<IApplicationNavigationService>());

        /// <summary>
        /// The tracker is resolved on every access rather than cached, so it is only looked up when
        /// an error is reported.
        /// </summary>
        private ICrashTrackerService Crashes => ServiceLocator.Current.GetRequiredService<ICrashTrackerService>();

        public void OpenHome()
        {
            // NewTask allows a launch from the application context, which is not an Activity;
            // ClearTop asks that any screens above an existing instance of the target be removed.
            ApplicationNavigationService.OpenHome(PostcardApplication.Instance.ApplicationContext, null, ActivityFlags.NewTask | ActivityFlags.ClearTop);
        }

        public void OpenPostCard(PostcardCardTypeViewModel viewModel)
        {
            ApplicationNavigationService.OpenSendCard(PostcardApplication.Instance.ApplicationContext, viewModel, ActivityFlags.NewTask | ActivityFlags.ClearTop);
        }

        public void OpenQRCodeScan()
        {
            ApplicationNavigationService.OpenQRCodeScan(PostcardApplication.Instance.ApplicationContext, null, ActivityFlags.NewTask | ActivityFlags.ClearTop);
        }

        public void OpenHistory()
        {
            ApplicationNavigationService.OpenHistory(PostcardApplication.Instance.ApplicationContext, null, ActivityFlags.NewTask | ActivityFlags.ClearTop);
        }

        public void OpenFaq()
        {
            var viewModel = ServiceLocator.Current.GetService<SettingsViewModel>();
            // The FAQ address comes from the settings view model resolved here, and it opens in a
            // Custom Tab rather than the in-app webview.
            OpenChromeCustomTabs(viewModel.FaqUrl, ActivityFlags.NewTask | ActivityFlags.ClearTop);
        }

        public void OpenLogin()
        {
            ApplicationNavigationService.OpenSignInWelcome(PostcardApplication.Instance.ApplicationContext, null, ActivityFlags.NewTask | ActivityFlags.ClearTop);
        }

        public void OpenAccount()
        {
            ApplicationNavigationService.OpenAccount(PostcardApplication.Instance.ApplicationContext, null, ActivityFlags.NewTask | ActivityFlags.ClearTop);
        }

        public void OpenInWebview(string url)
        {
            var viewModel = new WebviewViewModel { Url = url };
            ApplicationNavigationService.OpenWebview(PostcardApplication.Instance.ApplicationContext, viewModel, ActivityFlags.NewTask | ActivityFlags.ClearTop);
        }

        public void OpenCredits()
        {
            // The null third argument is the only difference from OpenBuyCredits, which puts its
            // url in that slot.
            ApplicationNavigationService.OpenCredits(PostcardApplication.Instance.ApplicationContext, null, null, ActivityFlags.NewTask | ActivityFlags.ClearTop);
        }

        public void OpenBuyCredits(string url)
        {
            ApplicationNavigationService.OpenCredits(PostcardApplication.Instance.ApplicationContext, null, url, ActivityFlags.NewTask | ActivityFlags.ClearTop);
        }

        public void OpenBCMC(string url)
        {
            Context context = PostcardApplication.Instance.ApplicationContext;
            try
            {
                var appLinkUrl = new AppLinkUrl(url);
                // The link is parsed as an AppLinkUrl, and only its "url" extra is used as the
                // address shown in the webview.
                var urlExtra = appLinkUrl.Extras["url"];
                if (urlExtra != null)
                {
                    var viewModel = new WebviewViewModel { Url = (string)urlExtra };
                    ApplicationNavigationService.OpenWebview(context, viewModel, ActivityFlags.NewTask | ActivityFlags.ClearTop);
                }
                else
                {
                    // A null extra is raised as an exception so it reaches the same catch, and the
                    // same crash report, as a parse failure.
                    throw new NullReferenceException("'url' extra is null.");
                }
            }
            catch (Exception ex)
            {
                // Every failure is reported and then swallowed: nothing opens and the caller
                // receives no exception.
                Crashes.TrackError(ex, null);
            }
        }

        void OpenChromeCustomTabs(string url, ActivityFlags activityFlags)
        {
            // The toolbar is tinted with the app's primary color resource; the share state is the
            // Custom Tabs default and the page title is shown.
            CustomTabColorSchemeParams defaultColors = new CustomTabColorSchemeParams.Builder()
                .SetToolbarColor(ContextCompat.GetColor(PostcardApplication.Instance.ApplicationContext, Resource.Color.primary))
                .Build();

            var builder = new CustomTabsIntent.Builder()
                .SetShareState(CustomTabsIntent.ShareStateDefault)
                .SetDefaultColorSchemeParams(defaultColors)
                .SetShowTitle(true);
            CustomTabsIntent customTabsIntent = builder.Build();
            // SetFlags replaces any flags already on the intent, so the caller's NewTask is what
            // lets LaunchUrl start from the application context.
            customTabsIntent.Intent.SetFlags(activityFlags);
            customTabsIntent.LaunchUrl(PostcardApplication.Instance.ApplicationContext, global::Android.Net.Uri.Parse(url));
        }
    }
}
