/*
 * Checks the signed-in user's profile against the server and tells a UI delegate what to show
 * next. UserProfileVerificationAsync fetches user infos only when connectivity is available and
 * caches the mapped result. It then raises one delegate callback: accept terms, update profile or
 * continue. The other public methods handle the user's answer to the terms prompt: accepting calls
 * the API, consulting passes the terms URL from the localized settings, and refusing logs out.
 * Delegate callbacks go through the dispatcher helper, and they do nothing while Delegate is null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using AutoMapper;

using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Settings;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels;

namespace Postcard.Mobile.Client.Sydatia.Core.Services;

public class UserProfileVerificationService : IUserProfileVerificationService
{
    IPostcardClient Client { get; }
    IExceptionsInteractionHandler ExceptionsHandler { get; }
    IDispatcherHelper DispatcherHelper { get; }
    IUserInfosSettings UserInfosSettings { get; }
    IMapper Mapper { get; }
    SettingsLocalizedModel SettingsLocalizedModel { get; }
    ILoginService LoginService { get; }
    IAppInfosService AppInfosService { get; }
    IConnectivityService ConnectivityService { get; }
    ICrashTrackerService Crashes { get; }

    public UserProfileVerificationService(IPostcardClient client,
        IExceptionsInteractionHandler exceptionsHandler, IDispatcherHelper dispatcherHelper, IUserInfosSettings userInfosSettings,
        IMapper mapper, SettingsLocalizedModel settingsLocalizedModel, ILoginService loginService, IAppInfosService appInfosService,
        IConnectivityService connectivityService,
        ICrashTrackerService crashes)
    {
        Client = client;
        ExceptionsHandler = exceptionsHandler;
        DispatcherHelper = dispatcherHelper;
        UserInfosSettings = userInfosSettings;
        Mapper = mapper;
        SettingsLocalizedModel = settingsLocalizedModel;
        LoginService = loginService;
        AppInfosService = appInfosService;
        ConnectivityService = connectivityService;
        Crashes = crashes;
    }

    string CGUs()
    {
        return SettingsLocalizedModel.UrlCgu;
    }

    /// <summary>
    /// Set by the screen that shows the prompts; callbacks are skipped while it is null.
    /// </summary>
    public IUserProfileVerificationServiceDelegate Delegate { get; set; }

    public async Task UserProfileVerificationAsync()
    {
        // Without connectivity the method returns with no callback, so the delegate is never told
        // to continue.
        if (ConnectivityService.CheckConnectivity())
        {
            try
            {
                var infos = await Client.Account.UserInfosAsync(AppInfosService.UserInfoVersion);

                // A null response is reported to the crash tracker with the caller info, and the
                // check ends with no callback.
                if (infos is null)
                {
                    Crashes.TrackError(
                        new HttpResponseNullException("Response when calling UserInfosAsync API was null."),
                        new Dictionary<string, string>
                        {
                            { "Caller", CallerInfo.Get() }
                        });

                    return;
                }

                var userInfos = Mapper.Map<UserInfosBindingModel, UserInfos>(infos);

                // The cache is replaced only when mapping gives a non-null result; otherwise the
                // earlier cached infos remain.
                if (userInfos != null)
                {
                    UserInfosSettings.CachedUserInfos = userInfos;
                }


                // A pending terms acceptance takes priority over a stale profile version, and each
                // branch returns, so the callbacks are mutually exclusive.
                if (infos.GCU != null && infos.GCU.ShouldAccept)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => {
                        Delegate?.OnShouldShowAlertAcceptCGU();
                    });

                    return;
                }

                // Example: if the server reports version 2 and the app's UserInfoVersion is 3, the
                // user is asked to update the profile.
                if (infos.Version < AppInfosService.UserInfoVersion)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => {
                        Delegate?.OnShouldShowAlertNeedUpdateProfile();
                    });

                    return;
                }

                DispatcherHelper.CheckBeginInvokeOnUI(() => {
                    Delegate?.OnContinue();
                });

            }
            catch (RequestFailedException e)
            {
                // Request failures go to the shared exception handler and mapping failures are
                // only tracked; neither raises a delegate callback.
                ExceptionsHandler.Handle(e);
            }
            catch (AutoMapperMappingException e)
            {
                Crashes.TrackError(e);
            }
        }
    }

    public async Task AcceptCGUAsync()
    {
        try
        {
            // Failures go to the exception handler and are not rethrown, so callers cannot tell
            // from this method whether acceptance succeeded.
            await Client.Account.AcceptCguAsync();
        }
        catch (RequestFailedException e)
        {
            ExceptionsHandler.Handle(e);
        }
    }

    public void OnConsult()
    {
        DispatcherHelper.CheckBeginInvokeOnUI(() => {
            Delegate?.OnConsultCGU(CGUs());
        });
    }

    public async Task OnRefuseAsync()
    {
        try
        {
            // OnRefused is raised only after logout completes; if logout throws a request failure,
            // no callback is raised.
            await LoginService.LogOutAsync();

            DispatcherHelper.CheckBeginInvokeOnUI(() => {
                Delegate?.OnRefused();
            });
        }
        catch (RequestFailedException e)
        {
            ExceptionsHandler.Handle(e);
        }
    }
}
