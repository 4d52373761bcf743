/*
 * Links the settings screen's view model to a weakly held SettingsCrossControllerDelegate.
 * Assigning ViewModel makes this controller the view model's delegate. Each settings item tap then
 * becomes a delegate call posted to the UI thread. Logout first checks connectivity, passing
 * OnNoInternet as the callback. It clears cookies only after the login service reports success.
 * The debug item also resets the stored overlays version and its update date before notifying the
 * delegate.
 */
using Microsoft.Extensions.Logging;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item;
using System;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Generated;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers;

public class SettingsCrossController : BaseCrossController<SettingsViewModel>, SettingsViewModelDelegate
{
    #region - Properties, Variables -
    private ILoginService LoginService { get; }
    private IDispatcherHelper DispatcherHelper { get; }
    private IConnectivityService ConnectivityService { get; }
    private IPostcardAnalyticsEventService PostcardAnalyticsEventService { get; }
    private ICookieStore CookieStore { get; }
    private IClientAppSettings ClientAppSettings { get; }
    private IPostcardClient PostcardClient { get; }

    /// <summary>
    /// Held weakly so the controller does not keep the delegate alive; the getter returns null when
    /// nothing was set or the target has been collected.
    /// </summary>
    private WeakReference<SettingsCrossControllerDelegate> _weakDelegate;
    public SettingsCrossControllerDelegate Delegate
    {
        get
        {
            SettingsCrossControllerDelegate @delegate = null;
            _weakDelegate?.TryGetTarget(out @delegate);
            return @delegate;
        }
        // Assigning null stores a weak reference to null, which the getter then reports as null.
        set => _weakDelegate = new WeakReference<SettingsCrossControllerDelegate>(value);
    }

    #endregion

    #region - Constructors -
    public SettingsCrossController(ILoginService loginService, 
        IDispatcherHelper dispatcherHelper, 
        IConnectivityService connectivityService, 
        IPostcardAnalyticsEventService mPAnalyticsEventService, 
        ICookieStore cookieStore,
        IClientAppSettings clientAppSettings,
        IPostcardClient postcardClient)
    {
        LoginService = loginService;
        DispatcherHelper = dispatcherHelper;
        ConnectivityService = connectivityService;
        PostcardAnalyticsEventService = mPAnalyticsEventService;
        CookieStore = cookieStore;
        ClientAppSettings = clientAppSettings;
        PostcardClient = postcardClient;
    }
    #endregion

    #region - Properties -
    /// <summary>
    /// The previous view model's Delegate is cleared before this controller attaches to the new
    /// one, so at most one view model calls back into it at a time.
    /// </summary>
    public override SettingsViewModel ViewModel
    {
        get => base.ViewModel;
        set
        {
            // Reassigning the current instance is a no-op rather than a detach-then-reattach.
            if (ViewModel == value)
                return;

            if (ViewModel != null)
            {
                ViewModel.Delegate = null;
            }

            if (value == null)
                return;

            base.ViewModel = value;
            base.ViewModel.Delegate = this;
        }
    }
    #endregion

    #region - Actions -
    public Task<bool> IsLoggedInAsync() => LoginService.IsLoggedInAsync();


    public async Task<bool> LogoutAsync()
    {
        // When the connectivity check fails, this returns false without calling the login service;
        // OnNoInternet is handed over as the no-internet callback.
        if (!ConnectivityService.CheckConnectivity(null, OnNoInternet))
            return false;

        // Cookies are cleared only after a successful logout; a failed logout returns false and
        // leaves the cookie store as it was.
        if(!await LoginService.LogOutAsync())
            return false;

        await CookieStore.ClearAsync();

        return true;
    }
    #endregion

    #region - SettingsViewModelDelegate -
    /// <summary>
    /// Every handled case posts its delegate call through CheckBeginInvokeOnUI. Delegate and values
    /// such as ViewModel.CGUs are read inside the lambda when it runs, not at tap time, and a
    /// delegate collected by then is skipped by the null-conditional call.
    /// </summary>
    public void OnSettingsItemClick(SettingsItemViewModel item)
    {
        switch (item.Type)
            {
                case SettingsItemViewModel.SettingsItemType.MyAccount:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        Delegate?.OnAccount();
                    });
                    break;
                case SettingsItemViewModel.SettingsItemType.LogIn:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        Delegate?.OnSignIn();
                    });
                    break;
                case SettingsItemViewModel.SettingsItemType.Cgu:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        Delegate?.OnCGU(ViewModel.CGUs);
                    });
                    break;
                case SettingsItemViewModel.SettingsItemType.Faq:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        Delegate?.OnFAQ(ViewModel.FaqUrl);
                    });
                    break;
                case SettingsItemViewModel.SettingsItemType.HelpDesk:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        Delegate?.OnHelpDesk(ViewModel.HelpDeskNumber);
                    });
                    break;
                case SettingsItemViewModel.SettingsItemType.AppVersion:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        Delegate?.OnVersion();
                    });
                    break;
                case SettingsItemViewModel.SettingsItemType.Disconnect:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        Delegate?.OnDisconnect();
                    });
                    break;
                case SettingsItemViewModel.SettingsItemType.DeleteMyAccount:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        Delegate?.OnDeleteMyAccount();
                    });
                    break;
                case SettingsItemViewModel.SettingsItemType.Debug:
                    // Runs on the calling thread before the UI post, leaving the settings as
                    // though no overlays version or update date had ever been recorded.
                    ClientAppSettings.OverlaysVersion = null;
                    ClientAppSettings.LastOverlaysVersionUpdateDate = DateTime.MinValue;
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        Delegate?.OnDebug();
                    });
                    break;
                case SettingsItemViewModel.SettingsItemType.Tutorial:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        Delegate?.OnTutorial();
                    });
                    break;
                // Notification taps are accepted but produce no delegate call.
                case SettingsItemViewModel.SettingsItemType.Notification:
                    break;
                case SettingsItemViewModel.SettingsItemType.Contact:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        Delegate?.OnContact();
                    });
                    break;
                case SettingsItemViewModel.SettingsItemType.Video:
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        Delegate?.OnVideo();
                    });
                    break;
                // Any item type without a case here throws, so a new SettingsItemType value needs
                // its own case.
                default:
                    throw new ArgumentOutOfRangeException();
            }
    }

    public Task DeleteMyAccountAsync(CancellationToken cancellationToken = default)
    {
        return Task.CompletedTask;
    }

    #endregion

    /// <summary>
    /// Public so it can be handed to the connectivity check as a callback; it forwards the notice
    /// to the delegate on the UI thread.
    /// </summary>
    public void OnNoInternet()
    {
        DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                Delegate?.OnNoInternet();
            });
    }
}
