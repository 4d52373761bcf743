/*
 * Connects the credits screen to a weakly held platform delegate. Setting ViewModel makes this
 * controller the view model's delegate. CheckCredits shows the credits price alert at most once
 * per app version by storing the version it last showed for. OnBuyCreditsAsync checks connectivity
 * first and then login. On the UI thread it either passes the top-up URL, with optional extra
 * query parameters, to the delegate or asks the delegate for a login.
 */
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Credits;
using Postcard.Mobile.Tools.Server;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Credits
{
    public class CreditsCrossController : BaseCrossController<CreditsViewModel>, ICreditsViewModelDelegate
    {
        /// <summary>
        /// A weak reference means this controller does not keep the delegate alive. The getter
        /// yields null if no delegate was set or it has been collected.
        /// </summary>
        private WeakReference<ICreditsCrossControllerDelegate> _weakDelegate;

        public ICreditsCrossControllerDelegate Delegate
        {
            private get
            {
                ICreditsCrossControllerDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set => _weakDelegate = new WeakReference<ICreditsCrossControllerDelegate>(value);
        }

        public override CreditsViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                // Assigning the same instance again is a no-op, so the delegate link is not torn
                // down and rebuilt.
                if (base.ViewModel == value) return;

                // The old view model is detached so it no longer calls back into this controller.
                if (base.ViewModel != null)
                    base.ViewModel.Delegate = null;

                // For a null value, the old view model is detached and the method returns before
                // base.ViewModel is assigned.
                if (value == null) return;
                base.ViewModel = value;
                base.ViewModel.Delegate = this;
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

        public CreditsCrossController
        (
              ILangProviderService langProvider
            , IDeviceInfoProvider deviceInfo
            , ILoginService loginService
            , IClientAppSettings appSettings
            , IDispatcherHelper dispatcherHelper
            , IConnectivityService connectivityService
            , IPostcardAnalyticsEventService mPAnalyticsEventService
            , IServerConfiguration configuration
        )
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

        public void CheckCredits()
        {
            // Example: if the stored version is "2.3" and the app is still "2.3", nothing happens.
            // After an update to "2.4", the alert is shown once and "2.4" is stored.
            if (DeviceInfo.AppVersion.Equals(AppSettings.VersionPopupCreditShow)) return;

            Delegate?.OnShowCreditsPriceAlert(new ViewModels.Alert.AlertCreditsPricesViewModel());
            AppSettings.VersionPopupCreditShow = DeviceInfo.AppVersion;
        }

        public Task<bool> IsUserConnected()
        {
            return LoginService.IsLoggedInAsync();
        }

        /// <summary>
        /// This is the same URL that OnBuyCreditsAsync builds, without the extra query parameters:
        /// {server}/{language}/Card/TopUp?phoneId={phone id}.
        /// </summary>
        public string BuyCreditsUrl =>
            $"{Configuration.Server.ServerURL}/{LangProvider.Language()}/Card/TopUp?phoneId={DeviceInfo.PhoneId}";

        public async Task OnBuyCreditsAsync(string queryParams = null)
        {
            // OnNoInternetConnection is given to the connectivity check as its callback. When the
            // check returns false, the purchase stops here.
            if (!ConnectivityService.CheckConnectivity(null, OnNoInternetConnection))
                return;

            if (await LoginService.IsLoggedInAsync())
            {
                var url = $"{Configuration.Server.ServerURL}/{LangProvider.Language()}/Card/TopUp?phoneId={DeviceInfo.PhoneId}";
                
                if (queryParams != null)
                {
                    // The URL already has a query string, so extra parameters are joined with '&'.
                    // For example, "ref=menu" gives "...?phoneId=ID&ref=menu". The text is
                    // appended as given, with no escaping.
                    url = $"{url}&{queryParams}";
                }

                // The callback is posted to the UI thread, and Delegate is read inside the lambda
                // when it runs, not when it is queued.
                DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate?.BuyCredits(url));
            }
            else
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate?.SendOnNeedLogin());
            }
        }

        private void OnNoInternetConnection()
        {
            // The no-internet notice is also marshalled to the UI thread before it reaches the
            // delegate.
            DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.OnNoInternet());
        }
    }
}
