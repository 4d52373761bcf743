/*
 * Drives the start-up screen. OnStartUpAsync shows a loading state, then runs its steps in order:
 * clear lost cards, fetch user infos within three seconds, update cities, update countries.
 * Certain expected exceptions end the sequence early without surfacing. Whatever the outcome, the
 * loading state is cleared on the UI thread and the delegate is sent either to home or to the
 * tutorial, depending on whether the tutorial has been read. The delegate is weakly held, and the
 * controller registers itself as the view model's delegate.
 */
using System;
using System.Threading.Tasks;
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Api.Client.Extensions;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.Startup;

namespace Postcard.Mobile.Client.Core.CrossControllers.StartUp
{
    public class StartUpCrossController : BaseCrossController<StartUpViewModel>, StartupViewModelDelegate
    {
        #region attributs

        private WeakReference<StartupCrossControllerDelegate> _weakDelegate;

        /// <summary>
        /// Held through a WeakReference; the navigation calls use ?. so a collected or unset
        /// delegate simply means no navigation.
        /// </summary>
        public StartupCrossControllerDelegate Delegate
        {
            private get {
                StartupCrossControllerDelegate strongDelegate = null;

                _weakDelegate?.TryGetTarget(out strongDelegate);

                return strongDelegate;
            }
            set => _weakDelegate = new WeakReference<StartupCrossControllerDelegate>(value);
        }
        #endregion
        private ILoginService LoginService { get; }

        private IClientAppSettings ClientAppSettings { get; }

        private IUserInfosSettings UserInfosSettings { get; }

        private IPostcardClient PostcardClient { get; }

        private IMapper Mapper { get; }

        private IUserPropertiesSenderService UserPropertiesSenderService { get; }

        private ICountryUpdaterService CountryUpdaterService { get; }

        private ICityUpdaterService CityUpdaterService { get; }

        private IAppInfosService AppInfosService { get; }

        private ICardService CardService { get; }

        private IDispatcherHelper DispatcherHelper { get; }

        private IConnectivityService ConnectivityService { get; }

        #region constructor
        
        public StartUpCrossController(IClientAppSettings clientAppSettings, IUserInfosSettings userInfosSettings, 
            IPostcardClient client, ICardService cardService, IDispatcherHelper dispatcherHelper, IMapper mapper, 
            ILoginService loginService, IUserPropertiesSenderService userPropertiesSenderService, ICountryUpdaterService countryUpdaterService,
            ICityUpdaterService cityUpdaterService, IAppInfosService appInfosService, IConnectivityService connectivityService)
        {
            ClientAppSettings = clientAppSettings;
            PostcardClient = client;
            CardService = cardService;
            DispatcherHelper = dispatcherHelper;
            UserInfosSettings = userInfosSettings;
            Mapper = mapper;
            LoginService = loginService;
            UserPropertiesSenderService = userPropertiesSenderService;
            CountryUpdaterService = countryUpdaterService;
            CityUpdaterService = cityUpdaterService;
            AppInfosService = appInfosService;
            ConnectivityService = connectivityService;
        }
        #endregion
        #region propriété
        public override StartUpViewModel ViewModel
        {
            get => base.ViewModel;
            // Same swap as the other cross controllers: the old view model's delegate is cleared
            // first, then this controller is attached to the new one.
            set
            {
                if (base.ViewModel == value) {
                    return;
                }

                if (base.ViewModel != null) {
                    base.ViewModel.Delegate = null;
                }
                if(value == null) {
                    return;
                }

                base.ViewModel = value;
                base.ViewModel.Delegate = this;
            }
        }
        #endregion
        #region methods
        /// <summary>
        /// Chooses the first real screen: HasReadTutorial true leads to GoToHome and false leads to
        /// GoToTutorial; SplashCrossController sets the flag to true when it is created.
        /// </summary>
        private void OnStarted()
        {
            if (ClientAppSettings.HasReadTutorial)
            {
                Delegate?.GoToHome();
            }
            else
            {
                Delegate?.GoToTutorial();
            }
        }

        /// <summary>
        /// Contacts the server only when no user infos are cached, the device is online and the
        /// user is logged in; otherwise it returns without doing anything. The mapped result is
        /// passed to UserPropertiesSenderService and is not written back to UserInfosSettings here.
        /// </summary>
        private async Task FetchUserInfosAsync()
        {
            UserInfos userInfos = UserInfosSettings.CachedUserInfos;

            if (userInfos == null && ConnectivityService.CheckConnectivity())
            {
                if (!await LoginService.IsLoggedInAsync()) {
                    return;
                }
                UserInfosBindingModel bindingModel = await PostcardClient.Account.UserInfosAsync(AppInfosService.UserInfoVersion);
                userInfos = Mapper.Map<UserInfosBindingModel, UserInfos>(bindingModel);
                UserPropertiesSenderService.Send(userInfos);
            }
        }

        private async Task StartAsync()
        {
            // Set through the dispatcher helper so the change to the view model happens on the UI
            // thread.
            DispatcherHelper.CheckBeginInvokeOnUI(() => ViewModel.IsLoading = true);

            // The steps share one try block, so any caught exception skips all remaining steps;
            // e.g. a TimeoutException from the user-info fetch means cities and countries are not
            // updated on this run.
            try {
                await CardService.ClearLostCardsAsync();

                // TimeoutAfter limits the wait to three seconds, and the TimeoutException handled
                // below covers a slow connection.
                await FetchUserInfosAsync().TimeoutAfter(TimeSpan.FromSeconds(3));

                await CityUpdaterService.UpdateCitiesAsync("BE");

                await CountryUpdaterService.UpdateCountriesAsync();
            }
            catch (NotImplementedException)
            {
                // Method not implemented into real API 
            }
            catch (NotLoggedInException)
            {
                // We don't care because we want to update our datas only when user is logged (it contains tokens)
            }
            catch (RequestFailedException)
            {
                // We don't care because we want to update our datas only when user is logged (it contains tokens)
            }
            catch (TimeoutException)
            {
                // Connection is too slow !
            }
            finally {
                // Runs in finally, so the loader is cleared and navigation is queued whether the
                // steps succeeded, failed with a caught exception, or threw something else that
                // then propagates out of StartAsync.
                DispatcherHelper.CheckBeginInvokeOnUI(() => {
                    ViewModel.IsLoading = false;
                    OnStarted();
                });
            }
        }

        /// <summary>
        /// Public entry point from StartupViewModelDelegate; the returned task completes after the
        /// finally block has queued the UI update.
        /// </summary>
        public Task OnStartUpAsync()
        {
            return StartAsync();
        }
        #endregion
    }
}
