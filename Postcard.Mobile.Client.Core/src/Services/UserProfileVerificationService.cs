/*
 * Checks the user's profile with the server and tells a delegate what the UI should do next:
 * accept the terms of use, update the profile, or continue. UserProfileVerificationAsync fetches
 * user infos for the app's expected version and caches the mapped result in user settings. It then
 * raises at most one delegate callback. The other methods handle the answers to the terms prompt:
 * accept, consult or refuse. Each delegate callback goes through the dispatcher helper's
 * CheckBeginInvokeOnUI, and request failures go to the shared exception handler.
 */
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Api.Client.Extensions;
using Postcard.Mobile.Client.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Core.LocalizedModel.Settings;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using AutoMapper;
using Postcard.Mobile.Client.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Core.Services
{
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
            IExceptionsInteractionHandler exceptionsHandler,
            IDispatcherHelper dispatcherHelper,
            IUserInfosSettings userInfosSettings,
            IMapper mapper,
            SettingsLocalizedModel settingsLocalizedModel,
            ILoginService loginService,
            IAppInfosService appInfosService,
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

        string CGUs() => SettingsLocalizedModel.UrlCgu;

        /// <summary>
        /// Called through null-conditional calls, so when no delegate is set, outcomes are dropped
        /// without error.
        /// </summary>
        public IUserProfileVerificationServiceDelegate Delegate { get; set; }

        public async Task UserProfileVerificationAsync()
        {
            // Without connectivity the method returns at once and no delegate callback fires.
            if (ConnectivityService.CheckConnectivity())
            {
                try
                {
                    // Sends the app's UserInfoVersion, and the response's Version is compared with
                    // that same value below.
                    var responseCloud = await Client.Account.UserInfosAsync(AppInfosService.UserInfoVersion);

                    // A null response is reported to the crash tracker with a caller tag and ends
                    // the check without any callback.
                    if (responseCloud is null)
                    {
                        Crashes.TrackError(new HttpResponseNullException("Response when calling UserInfosAsync API was null."),
                                           new Dictionary<string, string> { { "Caller", CallerInfo.Get("UserProfileVerificationAsync") } });
                        return;
                    }

                    // Caching happens before the terms and version checks, so the infos are stored
                    // even when an alert follows. A null mapping keeps the previous cache.
                    var userInfos = Mapper.Map<UserInfos>(responseCloud);
                    if (userInfos != null)
                    {
                        UserInfosSettings.CachedUserInfos = userInfos;
                    }

                    // The terms check comes first, so when acceptance is needed the version check
                    // is never reached. Example: ShouldAccept true, Version 1 and UserInfoVersion
                    // 2 produce only the terms alert.
                    if (responseCloud.GCU != null && responseCloud.GCU.ShouldAccept)
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() => { Delegate?.OnShouldShowAlertAcceptCGU(); });
                        return;
                    }
                    // A server version below the app's expected version asks for a profile update,
                    // while an equal or higher version falls through to OnContinue. Example:
                    // Version 3 with UserInfoVersion 4 triggers the update alert.
                    if (responseCloud.Version < AppInfosService.UserInfoVersion)
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() => { Delegate?.OnShouldShowAlertNeedUpdateProfile(); });
                        return;
                    }

                    DispatcherHelper.CheckBeginInvokeOnUI(() => { Delegate?.OnContinue(); });
                }
                catch (RequestFailedException requestFailedException)
                {
                    // Request failures go to the shared handler and no delegate callback fires, so
                    // the UI never receives OnContinue.
                    ExceptionsHandler.Handle(requestFailedException);
                }
                catch (AutoMapperMappingException exception)
                {
                    // Mapping failures are only tracked and also leave the delegate uncalled.
                    Crashes.TrackError(exception);
                }
            }
        }

        public async Task AcceptCGUAsync()
        {
            try
            {
                // Only sends the acceptance. It neither reruns the verification nor notifies the
                // delegate.
                await Client.Account.AcceptCguAsync();
            }
            catch (RequestFailedException requestFailedException)
            {
                ExceptionsHandler.Handle(requestFailedException);
            }
        }

        public void OnConsult()
        {
            // Hands the terms URL from the localized settings model to the delegate.
            DispatcherHelper.CheckBeginInvokeOnUI(() => { Delegate?.OnConsultCGU(CGUs()); });
        }

        public async Task OnRefuseAsync()
        {
            try
            {
                // OnRefused is raised only after logout succeeds. If logout throws a
                // RequestFailedException, the handler runs instead.
                await LoginService.LogOutAsync();
                DispatcherHelper.CheckBeginInvokeOnUI(() => { Delegate?.OnRefused(); });
            }
            catch (RequestFailedException requestFailedException)
            {
                ExceptionsHandler.Handle(requestFailedException);
            }
        }
    }
}
