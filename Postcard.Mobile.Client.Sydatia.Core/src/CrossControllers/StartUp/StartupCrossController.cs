/*
 * Runs the app's startup sequence behind a loading flag on the view model, then sends the user to
 * home or to the tutorial through a weakly held delegate. StartAsync updates cities and countries,
 * then runs two batches of work, each bounded by its own three-second cancellation token. It then
 * fires a server hit without awaiting it, and finally clears the loading flag and navigates on the
 * UI thread. Each of these stages reports its own failures to the crash tracker and lets the next
 * one run, so a failed step does not leave the loading state on. OnStartUpAsync is the entry
 * point.
 */
using System;
using System.Web;

using AsyncAwaitBestPractices;

using AutoMapper;

using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Startup;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.StartUp;

public class StartUpCrossController : BaseCrossController<StartUpViewModel>, StartupViewModelDelegate
{
    private readonly IContactSynchronizerService _contactSynchronizerService;
    private WeakReference<StartupCrossControllerDelegate>? _weakDelegate;

    public StartUpCrossController(
        IClientAppSettings clientAppSettings,
        IUserInfosSettings userInfosSettings,
        IPostcardClient client,
        ICardService cardService,
        IDispatcherHelper dispatcherHelper,
        IMapper mapper,
        ILoginService loginService,
        IUserPropertiesSenderService userPropertiesSenderService,
        ICountryUpdaterService countryUpdaterService,
        ICityUpdaterService cityUpdaterService,
        IAppInfosService appInfosService,
        IConnectivityService connectivityService,
        IRecipientsMigrationService recipientsMigrationService,
        IContactSynchronizerService contactSynchronizerService,
        ICrashTrackerService crashes,
        IDeviceInfoProvider deviceInfo)
    {
        ClientAppSettings = clientAppSettings ?? throw new ArgumentNullException(nameof(clientAppSettings));
        PostcardClient = client ?? throw new ArgumentNullException(nameof(client));
        CardService = cardService ?? throw new ArgumentNullException(nameof(cardService));
        DispatcherHelper = dispatcherHelper ?? throw new ArgumentNullException(nameof(dispatcherHelper));
        UserInfosSettings = userInfosSettings ?? throw new ArgumentNullException(nameof(userInfosSettings));
        Mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        LoginService = loginService ?? throw new ArgumentNullException(nameof(loginService));
        UserPropertiesSenderService = userPropertiesSenderService ?? throw new ArgumentNullException(nameof(userPropertiesSenderService));
        CountryUpdaterService = countryUpdaterService ?? throw new ArgumentNullException(nameof(countryUpdaterService));
        CityUpdaterService = cityUpdaterService ?? throw new ArgumentNullException(nameof(cityUpdaterService));
        AppInfosService = appInfosService ?? throw new ArgumentNullException(nameof(appInfosService));
        ConnectivityService = connectivityService ?? throw new ArgumentNullException(nameof(connectivityService));
        RecipientsMigrationService = recipientsMigrationService ?? throw new ArgumentNullException(nameof(recipientsMigrationService));
        _contactSynchronizerService = contactSynchronizerService ?? throw new ArgumentNullException(nameof(contactSynchronizerService));
        Crashes = crashes;
        DeviceInfo = deviceInfo ?? throw new ArgumentNullException(nameof(deviceInfo));
    }

    public StartupCrossControllerDelegate? Delegate
    {
        private get
        {
            StartupCrossControllerDelegate? @delegate = null;
            _weakDelegate?.TryGetTarget(out @delegate);
            return @delegate;
        }

        set => _weakDelegate = new WeakReference<StartupCrossControllerDelegate>(value!);
    }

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
    private IRecipientsMigrationService RecipientsMigrationService { get; }
    private ICrashTrackerService Crashes { get; }
    private IDeviceInfoProvider DeviceInfo { get; }

    /// <summary>
    /// A new view model has the old one's delegate cleared and this controller set as its delegate;
    /// a null value stops after that clearing without reassigning base.ViewModel.
    /// </summary>
    public override StartUpViewModel? ViewModel
    {
        get => base.ViewModel;

        set
        {
            if (base.ViewModel == value)
            {
                return;
            }

            if (base.ViewModel != null)
            {
                base.ViewModel.Delegate = null;
            }

            if (value == null)
            {
                return;
            }

            base.ViewModel = value;
            base.ViewModel.Delegate = this;
        }
    }

    /// <summary>
    /// The returned task completes only after the final UI update has been handed to the
    /// dispatcher, not after the server hit finishes.
    /// </summary>
    public Task OnStartUpAsync()
    {
        return StartAsync();
    }

    /// <summary>
    /// Home when the tutorial has been read, otherwise the tutorial; with no live delegate nothing
    /// happens.
    /// </summary>
    private void OnStarted()
    {
        if (ClientAppSettings.HasReadTutorial)
        {
            Delegate?.GoToHome();
            return;
        }

        Delegate?.GoToTutorial();
    }

    /// <summary>
    /// Calls the API only when no user infos are cached, the device reports connectivity and the
    /// user is logged in. It maps the response to UserInfos and hands it to
    /// UserPropertiesSenderService.
    /// </summary>
    private async Task FetchUserInfosAsync(CancellationToken cancellationToken)
    {
        UserInfos? userInfo = UserInfosSettings.CachedUserInfos;
        bool connected = ConnectivityService.CheckConnectivity();

        // With cached infos or no connectivity the method returns without any network call.
        if (userInfo == null && connected)
        {
            bool loggedIn = await LoginService.IsLoggedInAsync(cancellationToken);

            if (!loggedIn)
            {
                return;
            }

            // AppInfosService.UserInfoVersion is sent with the request. A null response is tracked
            // as HttpResponseNullException and ends the fetch.
            UserInfosBindingModel? userInfosBindingModel = await PostcardClient.Account.UserInfosAsync(AppInfosService.UserInfoVersion, cancellationToken);

            if (userInfosBindingModel == null)
            {
                Crashes.TrackError(new HttpResponseNullException("Response when calling UserInfosAsync API was null."),
                    new Dictionary<string, string> { { "Caller", CallerInfo.Get() } });
                return;
            }

            userInfo = Mapper.Map<UserInfosBindingModel, UserInfos>(userInfosBindingModel);

            UserPropertiesSenderService.Send(userInfo);
        }
    }

    private async Task StartAsync()
    {
        // The flag change goes through the dispatcher helper so the view model is updated on the
        // UI thread.
        DispatcherHelper.CheckBeginInvokeOnUI(() =>
        {
            ViewModel!.IsLoading = true;
        });

        try
        {
            Crashes.Log("Starting up updating cities");
            // The literal "BE" is the only argument passed. A failure is tracked and startup moves
            // on to the countries.
            await CityUpdaterService.UpdateCitiesAsync("BE");
            Crashes.Log("Finished up updating cities");
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex,
                new Dictionary<string, string>
                {
                    { "Caller", CallerInfo.Get() },
                    { "Message", "There was an error updating the cities." },
                });
        }

        try
        {
            Crashes.Log("Starting up updating countries");
            await CountryUpdaterService.UpdateCountriesAsync();
            Crashes.Log("Finished up updating countries");
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex,
                new Dictionary<string, string>
                {
                    { "Caller", CallerInfo.Get() },
                    { "Message", "There was an error updating the countries." }
                });
        }

        // Migration and the user-info fetch share one three-second token created here. Its
        // countdown starts only after the city and country updates finish, and time spent
        // migrating reduces what is left for the fetch. They run in sequence, so an exception from
        // migration skips the fetch.
        using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(3)))
        {
            await ExecuteWithCommonErrorHandlingAsync(async (cancellationToken) =>
            {
                Crashes.Log("Starting up migrates recipients to contacts table");
                await RecipientsMigrationService.MigratesToContactsTableAsync(cancellationToken);
                Crashes.Log("Finished up migrates recipients to contacts table");

                Crashes.Log("Starting up fetching user infos");
                await FetchUserInfosAsync(cancellationToken);
                Crashes.Log("Finished up fetching user infos");
            }, cts.Token);
        }

        // A fresh three-second budget covers clearing lost cards and syncing contacts. If clearing
        // throws, the contact sync is skipped for this startup.
        using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(3)))
        {
            await ExecuteWithCommonErrorHandlingAsync(async (cancellationToken) =>
            {
                Crashes.Log("Starting up clearing lost cards");
                await CardService.ClearLostCardsAsync(cancellationToken);
                Crashes.Log("Finished up clearing lost cards");

                Crashes.Log("Starting up syncing all contacts");
                await _contactSynchronizerService.SyncAllAsync(cancellationToken);
                Crashes.Log("Finished up syncing all contacts");
            }, cts.Token);
        }

        // Not awaited, so the loading flag clears without waiting on the server. A
        // NotLoggedInException from the hit is ignored; any other failure is tracked.
        HitServerAsync().SafeFireAndForget(ex =>
        {
            if (ex is NotLoggedInException)
            {
                return;
            }

            Crashes.TrackError(ex);
        });

        // Runs last: the loading flag goes off, then OnStarted picks the next screen.
        DispatcherHelper.CheckBeginInvokeOnUI(() =>
        {
            ViewModel!.IsLoading = false;
            OnStarted();
        });
    }

    /// <summary>
    /// Sends the phone identifiers, version, platform and advertising id from DeviceInfo. No
    /// cancellation token is passed, so this call is not bounded by the three-second budgets.
    /// </summary>
    private Task HitServerAsync() => PostcardClient.Hit.HitServerAsync(new HitServerBindingModel
    {
        PhoneId = DeviceInfo.PhoneId,
        NewPhoneId = DeviceInfo.NewPhoneId,
        Version = DeviceInfo.Version,
        Platform = DeviceInfo.Plateform,
        AdvertisingId = DeviceInfo.Idfa
    });

    /// <summary>
    /// Shared error policy for the timed batches: every exception is swallowed, so StartAsync
    /// always continues. ObsoleteAppVersionApiException, NotImplementedException and
    /// NotLoggedInException go untracked; timeouts, failed requests and anything else are tracked.
    /// An OperationCanceledException thrown by a callee after the token fires falls to the final
    /// catch and is tracked.
    /// </summary>
    private async Task ExecuteWithCommonErrorHandlingAsync(Func<CancellationToken, Task> action, CancellationToken cancellationToken)
    {
        try
        {
            await action(cancellationToken);
        }
        catch (ObsoleteAppVersionApiException)
        {
            //should not track this exception as it will be displayed in a modal
        }
        catch (Exception ex)
            when (ex is TimeoutException || ex is RequestFailedException)
        {
            //can occur if the user has a low quality network
            Crashes.TrackError(ex);
        }
        catch (Exception ex)
            when (ex is NotImplementedException || ex is NotLoggedInException)
        {
            //do not track if not logged
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex);
        }
    }
}
