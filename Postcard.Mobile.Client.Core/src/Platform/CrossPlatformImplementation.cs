/*
 * Builds the dependency injection container and runs the startup steps for the MAUI client, while
 * subclasses supply the platform-specific services. ConfigureService registers folder, migration,
 * localization and SQLite DataContext services, and starts OneSignal on physical devices.
 * ConfigureServiceProvider first adds the platform factories through CustomPlatformService, then
 * the shared Configure* registrations and logging, and keeps the built provider in
 * ServiceProvider. Configure then registers the default interactions, enables localization,
 * applies database migrations and starts version tracking. Most registrations are lambdas that
 * call the abstract Get methods, so transient ones call the subclass again on every resolution.
 */
namespace Postcard.Mobile.Client.Core.Platform;

using System;
using Postcard.Mobile.Client.Core.DI;
using Postcard.Mobile.Client.Core.Interactions;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Quaritro.Xamarin.CrossPlatform;
using Quaritro.Xamarin.Localize.Extensions.CrossPlatform.Helpers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Data;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Data.CompiledModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Quaritro.Xamarin.Localize.Extensions.CrossPlatform;
using Postcard.Mobile.Client.Core.Interfaces;
using Microsoft.Maui.Storage;

public abstract class CrossPlatformImplementation : CrossPlatform
{
    /// <summary>
    /// This is assigned only when ConfigureServiceProvider builds the container, and it is null
    /// before that.
    /// </summary>
    public IServiceProvider ServiceProvider { get; private set; }

    /// <summary>
    /// Responsible for configuring the service provider and returning it.
    /// </summary>
    /// <param name="serviceCollection">The service collection.</param>
    /// <returns>The service provider once it is configured.</returns>
    protected override IServiceProvider ConfigureServiceProvider(IServiceCollection serviceCollection)
    {
        // The platform factories are registered first. With Microsoft dependency injection,
        // GetService resolves the last registration of a service type, so any matching
        // registration in the chained Configure* calls below would take precedence.
        this.CustomPlatformService(serviceCollection);
        serviceCollection.ConfigureClientServices()
            .ConfigureAutoMapper()
            .ConfigureCrossControllers()
            .ConfigureLocalizedModels()
            .ConfigureRepositories()
            .ConfigureSettings()
            .ConfigureStores()
            .ConfigureValidators()
            .ConfigureViewModels();
        serviceCollection.AddLogging();

        // The provider is built from the collection as it is at this point, so services added to
        // serviceCollection afterwards never reach it.
        ServiceProvider = serviceCollection.BuildServiceProvider();
        return ServiceProvider;
    }

    protected override void ConfigureService(IServiceCollection serviceCollection)
    {
        base.ConfigureService(serviceCollection);
        serviceCollection.AddTransient<IFolderOrganizerService, FolderOrganizerService>();
        // The factory resolves IFolderOrganizerService from the container, so each
        // MigrationService gets its own transient folder organizer.
        serviceCollection.AddTransient<IMigrationService>(provider => new MigrationService(provider.GetRequiredService<IFolderOrganizerService>()));
        serviceCollection.AddLocalize();
        // The options callback runs when DataContext options are created, so the database path is
        // read from IDatabaseConfigurationService at that time. UseModel supplies the precompiled
        // DataContextModel, so EF Core does not build the model at runtime.
        serviceCollection.AddDbContext<DataContext>((provider, optionsBuilder) =>
        {
            var pathToDb = provider.GetRequiredService<IDatabaseConfigurationService>().FullPath;
            optionsBuilder.EnableServiceProviderCaching(true).UseSqlite("Data Source=" + pathToDb).UseModel(DataContextModel.Instance);
        });
        // Resolving the base DbContext makes the container construct its own DataContext, separate
        // from the instance resolved as DataContext in the same scope.
        serviceCollection.AddScoped<DbContext, DataContext>();

        // OneSignal is initialized only on physical hardware, because emulators and simulators
        // report a virtual device type.
        if (Microsoft.Maui.Devices.DeviceInfo.DeviceType == Microsoft.Maui.Devices.DeviceType.Physical)
        {
            this.InitOneSignal();
        }
    }

    /// <summary>
    /// This relies on IMigrationService, which ConfigureService registers, being available from
    /// app.ApplicationServices. Migrations are applied before VersionTracking records this launch.
    /// </summary>
    protected override void Configure(IApplicationBuilder app)
    {
        base.Configure(app);

        InteractionRegisters.RegisterDefaultInteractions();

        app.UseLocalize();
        app.ApplicationServices.GetRequiredService<IMigrationService>().ApplyMigrations();

        // Track has to be called at startup for VersionTracking to record the current version and
        // add it to its history.
        Microsoft.Maui.ApplicationModel.VersionTracking.Track();
    }

    /// <summary>
    /// Use the method to override service configuration in the this platform.
    /// Use this method instead of `ConfigureService`
    /// If this function is overriden in platform implementation, you should not call the base.
    /// </summary>
    /// <param name="serviceCollection">The service collection</param>
    protected virtual void CustomPlatformService(IServiceCollection serviceCollection)
    {
        // Because this is transient, each resolution calls GetDispatcherHelper again, and by
        // default that returns a new DispatcherHelper.
        serviceCollection.AddTransient<IDispatcherHelper>(_ => this.GetDispatcherHelper());
        // The method group matches Func<IServiceProvider, T>, so GetDeviceInfoProvider receives
        // the container and, as a singleton, runs once, on first resolution.
        serviceCollection.AddSingleton<IDeviceInfoProvider>(this.GetDeviceInfoProvider);
        // Each of these AddTransient calls registers its factory under the declared return type of
        // the Get method, for example IAppsFlyerConfiguration here.
        serviceCollection.AddTransient(_ => this.GetAppsFlyerConfiguration());
        serviceCollection.AddTransient(_ => this.GetFBAppEvent());
        serviceCollection.AddTransient(_ => this.GetFirebaseAnalytics());
        // GetService returns null for an unregistered type instead of throwing, so these arguments
        // can reach the subclass as null.
        serviceCollection.AddTransient(provider => this.GetPostcardAnalyticsEventService(
            provider.GetService<Analytics.FBAppEvent.Interfaces.IFBAppEventService>(),
            provider.GetService<Analytics.Google.Interfaces.IFirebaseAnalyticsEventService>(),
            provider.GetService<Analytics.AppsFlyer.Interfaces.IAppsFlyerService>()));
        serviceCollection.AddTransient(_ => this.GetCultureInfosService());
        // L.language is read each time ILangProviderService is resolved, not once at registration.
        serviceCollection.AddTransient<ILangProviderService>(_ => new LangProviderService(L.language));
        serviceCollection.AddTransient(_ => this.GetServerConfiguration());
        serviceCollection.AddTransient(_ => this.GetAddressFormatterService());
        serviceCollection.AddTransient(_ => this.GetQRCodeScanService());
        serviceCollection.AddTransient(_ => this.GetAppConfigurationService());
        serviceCollection.AddTransient(_ => this.GetCardHttpResourceService());
        serviceCollection.AddTransient(_ => this.GetCardRatio());
        // The dependencies of these updater services are resolved from the requesting provider on
        // each resolution and handed to the subclass factory.
        serviceCollection.AddTransient(provider => this.GetCountryUpdaterService(provider.GetService<ICountryService>(), provider.GetService<Settings.Interfaces.IClientAppSettings>()));
        serviceCollection.AddTransient(provider => this.GetCityUpdaterService(provider.GetService<ICountryService>(), provider.GetService<ICityService>(), provider.GetService<Settings.Interfaces.IClientAppSettings>(), provider.GetService<IRecipientService>()));
        serviceCollection.AddTransient(provider => this.GetAlertTriggerService(provider.GetService<Settings.Interfaces.IClientAppSettings>()));
        serviceCollection.AddTransient(_ => this.GetAppLinkOpener());
        serviceCollection.AddTransient(_ => this.GetAppInfosService());
        serviceCollection.AddTransient(_ => this.GetFirebaseCrashlyticsUserPropertiesSenderService());
        serviceCollection.AddTransient(_ => this.GetCrashTrackerService());
    }

    /// <summary>
    /// This is the default dispatcher helper, and subclasses may override it to supply their own.
    /// </summary>
    protected virtual IDispatcherHelper GetDispatcherHelper()
    {
        return new DispatcherHelper();
    }

    /// <summary>
    /// The platform subclass implements each abstract factory below. They are called only through
    /// the registrations in CustomPlatformService, except GetAppConfigurationService, which
    /// InitOneSignal also calls directly.
    /// </summary>
    protected abstract Services.ICrashTrackerService GetCrashTrackerService();

    protected abstract ICrashlyticsUserPropertiesSenderService GetFirebaseCrashlyticsUserPropertiesSenderService();

    protected abstract IDeviceInfoProvider GetDeviceInfoProvider(IServiceProvider provider);

    protected abstract Analytics.AppsFlyer.Interfaces.IAppsFlyerConfiguration GetAppsFlyerConfiguration();

    protected abstract Analytics.FBAppEvent.Interfaces.IFBAppEventService GetFBAppEvent();

    protected abstract Analytics.Google.Interfaces.IFirebaseAnalyticsEventService GetFirebaseAnalytics();

    protected abstract IPostcardAnalyticsEventService GetPostcardAnalyticsEventService(Analytics.FBAppEvent.Interfaces.IFBAppEventService fbAppEventService, Analytics.Google.Interfaces.IFirebaseAnalyticsEventService firebaseAnalyticsEventService, Analytics.AppsFlyer.Interfaces.IAppsFlyerService appsFlyerService);

    protected abstract ICultureInfosService GetCultureInfosService();

    protected abstract Postcard.Mobile.Tools.Server.IServerConfiguration GetServerConfiguration();

    protected abstract IAddressFormatterService GetAddressFormatterService();

    protected abstract IQRCodeScanService GetQRCodeScanService();

    protected abstract IAppConfigurationService GetAppConfigurationService();

    protected abstract ICardHttpResourceService GetCardHttpResourceService();

    protected abstract ICountryUpdaterService GetCountryUpdaterService(ICountryService countryService, Settings.Interfaces.IClientAppSettings clientAppSettings);

    protected abstract ICityUpdaterService GetCityUpdaterService(ICountryService countryService, ICityService cityService, Settings.Interfaces.IClientAppSettings clientAppSettings, IRecipientService recipientService);

    protected abstract Interfaces.ICardRatio GetCardRatio();

    protected abstract IAlertTriggerService GetAlertTriggerService(Settings.Interfaces.IClientAppSettings clientAppSettings);

    protected abstract IAppLinkOpener GetAppLinkOpener();

    protected abstract IAppInfosService GetAppInfosService();

    private void InitOneSignal()
    {
        // The factory is called directly, so this configuration service is a separate instance,
        // not one from the container. A null app id leaves OneSignal uninitialized.
        string? oneSignalId = this.GetAppConfigurationService().OneSignalAppId;
        if (oneSignalId == null)
        {
            return;
        }
        OneSignalSDK.DotNet.OneSignal.Initialize(oneSignalId);
    }
}
