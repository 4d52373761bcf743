/*
 * Supplies the Android-specific services for the shared app setup by overriding the factory hooks
 * of CrossPlatformImplementation, mostly by returning a new Android instance from each Get method.
 * CustomPlatformService adds Android registrations to the dependency container, including the
 * Context passed to the constructor. GetDeviceInfoProvider builds device and version data from the
 * Android build constants and the package manager. It also resolves PhoneIdService from the
 * container, so it relies on the registration made in CustomPlatformService.
 */
using Android.Content;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Api.Client.Http;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Sydatia.Android.App.Navigation;
using Postcard.Mobile.Client.Sydatia.Android.App.Services;
using Postcard.Mobile.Client.Sydatia.Android.App.Services.Analytics;
using Postcard.Mobile.Client.Sydatia.Core.Analytics;
using Postcard.Mobile.Client.Sydatia.Core.Analytics.FBAppEvent.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Analytics.Google.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Handler;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Platform;
using Postcard.Mobile.Client.Sydatia.Core.Server;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Microsoft.Maui.Devices;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Tools.Server;

namespace Postcard.Mobile.Client.Sydatia.Android.App;

public class AndroidPlatformImplementation : CrossPlatformImplementation
{
    private static AndroidPlatformImplementation? _androidPlatformImplementation;

    /// <summary>
    /// Android context used to read package information and to build the analytics services; it is
    /// also registered as a container singleton.
    /// </summary>
    private readonly Context _context;

    public AndroidPlatformImplementation(Context context)
    {
        _context = context;
    }

    protected override IDeviceInfoProvider GetDeviceInfoProvider(IServiceProvider serviceProvider)
    {
        // GetService<T> returns null when the type is not registered, so this line depends on the
        // PhoneIdService registration in CustomPlatformService.
        var phoneId = serviceProvider.GetService<PhoneIdService>().GetOrCreatePhoneId();
        var device = global::Android.OS.Build.Device;
        // Flags 0 asks for the basic package information only, which is enough for the version
        // name and code.
        var packageInfo = _context.PackageManager.GetPackageInfo(_context.PackageName, 0);
        var versionName = packageInfo.VersionName;
        var osVersion = global::Android.OS.Build.VERSION.SdkInt;
        // Combines the app version name with the numeric API level, e.g. name "3.2.1" on API 34
        // gives "3.2.1-34.0".
        var version = $"{versionName}-{(int)osVersion}.0";
        var plateform = "Android";
        // VersionCode is formatted as a plain integer, e.g. "3.2.1 (120)"; this goes to
        // AppVersionBuild, while AppVersion gets only the name.
        var appVersion = $"{versionName} ({_context.PackageManager.GetPackageInfo(_context.PackageName, 0).VersionCode:D})";

        // The same id fills both PhoneId and NewPhoneId, and Idfa stays null. OSVersion uses the
        // "G" enum format, which gives the member name when one is defined (API 34 gives
        // "UpsideDownCake") and the number otherwise.
        return new DeviceInfoProvider()
        {
            NewPhoneId = phoneId,
            PhoneId = phoneId,
            Device = device,
            Idfa = null,
            Plateform = plateform,
            Version = version,
            AppVersion = versionName,
            AppVersionBuild = appVersion,
            OSVersion = osVersion.ToString("G")
        };
    }

    protected override void CustomPlatformService(IServiceCollection serviceCollection)
    {
        // Base registrations are added first. When one service is resolved, Microsoft DI returns
        // the last registration of a type, so the registrations below win over any base
        // registration of the same type.
        base.CustomPlatformService(serviceCollection);

        // The factory returns the captured constructor Context each time, so every consumer shares
        // that one instance.
        serviceCollection.AddSingleton(_ => _context);
        serviceCollection.AddTransient<AndroidSettings>();

        serviceCollection.AddTransient<PhoneIdService>();

        // Scoped, so each container scope gets its own navigation service, created through the
        // virtual GetAndroidNavigationService so that a derived class can supply a different one.
        serviceCollection.AddScoped<IApplicationNavigationService>(_ => GetAndroidNavigationService());
    }

    protected override IBirthdayNotificationManager GetBirthdayNotificationManager()
    {
        return new BirthdayNotificationManager();
    }

    protected override ICrashTrackerService GetCrashTrackerService()
    {
        return new CrashTrackerService();
    }

    protected override ICrashlyticsUserPropertiesSenderService GetFirebaseCrashlyticsUserPropertiesSenderService()
    {
        return new CrashlyticsUserPropertiesService();
    }

    protected override IUserAgentService GetUserAgent()
    {
        return new UserAgentService();
    }

    protected override void ConfigureService(IServiceCollection services)
    {
        base.ConfigureService(services);
    }

    protected override IFBAppEventService GetFBAppEvent()
    {
        return new FBAppEventService(_context);
    }

    protected override IFirebaseAnalyticsEventService GetFirebaseAnalytics()
    {
        return new FirebaseAnalyticsEventService(_context);
    }

    /// <summary>
    /// Builds the combined analytics service from the Facebook app-event and Firebase services
    /// passed in by the base class.
    /// </summary>
    protected override IPostcardAnalyticsEventService GetPostcardAnalyticsEventService(IFBAppEventService fbAppEventService,
        IFirebaseAnalyticsEventService firebaseAnalyticsEventService)
    {
        return new PostcardAnalyticsEventService(fbAppEventService, firebaseAnalyticsEventService);
    }

    protected virtual IApplicationNavigationService GetAndroidNavigationService()
    {

        return new ApplicationNavigationService();
    }

    protected override ICultureInfosService GetCultureInfosService()
    {
        return new CultureInfosService();
    }

    protected override IServerConfiguration GetServerConfiguration()
    {
        return new ServerConfiguration();
    }

    // Address Validation

    protected override IAddressFormatterService GetAddressFormatterService()
    {
        return new AddressFormattedService();
    }

    protected override IQRCodeScanService GetQRCodeScanService()
    {
        return new QRCodeScanService();
    }

    protected override IAppConfigurationService GetAppConfigurationService()
    {
        return new AppConfigurationService();
    }

    protected override ICardHttpResourceService GetCardHttpResourceService()
    {
        return new CardHttpResourceService();
    }

    protected override ICountryUpdaterService GetCountryUpdaterService(ICountryService countryService,
        IClientAppSettings clientAppSettings,
        ICrashTrackerService crashTrackerService)
    {
        return new CountryUpdaterService(countryService, clientAppSettings, crashTrackerService);
    }

    protected override ICardRatio GetCardRatio()
    {
        return new CardRatio();
    }

    protected override ICityUpdaterService GetCityUpdaterService(ICountryService countryService, ICityService cityService,
        IClientAppSettings clientAppSettings, IRecipientService recipientService, ICrashTrackerService crashTrackerService)
    {
        return new CityUpdaterService(countryService, cityService, clientAppSettings, recipientService, crashTrackerService);
    }

    protected override IAlertTriggerService GetAlertTriggerService(IClientAppSettings clientAppSettings)
    {
        return new AlertTriggerService(clientAppSettings);
    }

    protected override IAppLinkOpener GetAppLinkOpener()
    {
        return new AppLinkOpenerService();
    }

    protected override IAppInfosService GetAppInfosService() => new AppInfosService();
}
