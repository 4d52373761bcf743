/*
 * Runs the credits screen: it shows a price alert once per app version and starts the top-up flow.
 * OnBuyCreditsAsync checks connectivity, logs an analytics event and asks the login service for
 * the login state. It then passes either a top-up URL or a login request to the delegate through
 * DispatcherHelper.CheckBeginInvokeOnUI. When a view model is assigned, the controller becomes
 * that view model's delegate and detaches itself from the previous one. Its own delegate is held
 * weakly, and only this class can read it.
 */
using System;
using System.Threading.Tasks;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Core.ViewModels.Credits;
using Postcard.Mobile.Tools.Server;

namespace Postcard.Mobile.Client.Core.CrossControllers.Credits
{
    public class CreditsCrossController : BaseCrossController<CreditsViewModel>, ICreditsViewModelDelegate
    {
        private WeakReference<ICreditsCrossControllerDelegate> _weakDelegate;
        
        /// <summary>
        /// The getter is private, so outside code can only assign the delegate. It returns null
        /// once the weakly referenced target has been collected.
        /// </summary>
        public ICreditsCrossControllerDelegate Delegate
        {
            private get
            {
                ICreditsCrossControllerDelegate result = null;
                _weakDelegate?.TryGetTarget(out result);
                return result;
            }
            set => _weakDelegate = new WeakReference<ICreditsCrossControllerDelegate>(value);
        }

        public override CreditsViewModel ViewModel
        {
            get => base.ViewModel;
            // The previous view model is detached before the new one is attached, so the old one
            // stops calling back here. Assigning null only clears the current view model's
            // delegate and leaves base.ViewModel unchanged.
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

                if (value == null)
                {
                    return;
                }
            
                base.ViewModel = value;
                ViewModel.Delegate = this;
            }
        }
        
        private ILangProviderService LangProvider { get; }
        private IDeviceInfoProvider DeviceInfo { get; }
        private ILoginService LoginService { get; }
        private IClientAppSettings AppSettings { get; }
        private IDispatcherHelper DispatcherHelper { get; }
        private IConnectivityService ConnectivityService { get; }
        private IServerConfiguration Configuration { get; }
        private IPostcardAnalyticsEventService PostcardAnalyticsEventService { get; }
        
        public CreditsCrossController(
            ILangProviderService langProvider,
            IDeviceInfoProvider deviceInfo,
            ILoginService loginService,
            IClientAppSettings appSettings,
            IDispatcherHelper dispatcherHelper,
            IConnectivityService connectivityService,
            IPostcardAnalyticsEventService mPAnalyticsEventService,
            IServerConfiguration configuration)
        {
            LangProvider = langProvider;
            DeviceInfo = deviceInfo;
            LoginService = loginService;
            AppSettings = appSettings;
            DispatcherHelper = dispatcherHelper;
            ConnectivityService = connectivityService;
            PostcardAnalyticsEventService = mPAnalyticsEventService;
            Configuration = configuration;
        }
        
        /// <summary>
        /// The price alert appears at most once per app version. The version is recorded after the
        /// call, so a later call with the same DeviceInfo.AppVersion returns early, while a changed
        /// version string shows the alert again. The version is recorded even when no delegate is
        /// attached.
        /// </summary>
        public void CheckCredits()
        {
            if (DeviceInfo.AppVersion.Equals(AppSettings.VersionPopupCreditShow))
            {
                return;
            }
            
            Delegate?.OnShowCreditsPriceAlert(new AlertCreditsPricesViewModel());
            AppSettings.VersionPopupCreditShow = DeviceInfo.AppVersion;
        }

        public Task<bool> IsUserConnected()
        {
            return LoginService.IsLoggedInAsync();
        }

        /// <summary>
        /// This has the same shape as the URL built in OnBuyCreditsAsync:
        /// ServerURL/{language}/Card/TopUp?phoneId={PhoneId}, with no extra parameters.
        /// </summary>
        public string BuyCreditsUrl => $"{Configuration.Server.ServerURL}/{LangProvider.Language()}/Card/TopUp?phoneId={DeviceInfo.PhoneId}";

        public async Task OnBuyCreditsAsync(string queryParams = null)
        {
            // CheckConnectivity is given OnNoInternetConnection as a callback. A false result ends
            // the method before the analytics event and the login check.
            if (!ConnectivityService.CheckConnectivity(null, OnNoInternetConnection))
            {
                return;
            }
            
            PostcardAnalyticsEventService.LogDisplayCredits();

            var isLoggedIn = await LoginService.IsLoggedInAsync();
            if (isLoggedIn)
            {
                string url = $"{Configuration.Server.ServerURL}/{LangProvider.Language()}/Card/TopUp?phoneId={DeviceInfo.PhoneId}";
                // queryParams is appended verbatim after '&'. For example, "source=home" yields
                // "...TopUp?phoneId=...&source=home", so the caller passes already formed
                // parameters without a leading '&'.
                if (queryParams != null)
                {
                    url = url + '&' + $"{queryParams}";
                }
                // Delegate is read inside the lambda, so it is resolved when the dispatched action
                // runs, not when it is queued.
                DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate?.BuyCredits(url));
            }
            else
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate?.SendOnNeedLogin());
            }
        }

        private void OnNoInternetConnection()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.OnNoInternet());
        }
    }
}
