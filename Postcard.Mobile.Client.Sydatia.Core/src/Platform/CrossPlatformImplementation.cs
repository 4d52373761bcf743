/*
 * Abstract platform bootstrapper that builds the app's dependency injection container and runs
 * start-up steps. ConfigureService adds the Ping client, folder and migration services,
 * localization, a scoped SQLite DataContext and, on physical devices only, OneSignal.
 * ConfigureServiceProvider first lets the subclass register its services through
 * CustomPlatformService, then applies the shared Configure* extension chain and logging, builds
 * the provider and keeps it in ServiceProvider. Configure registers interactions, enables
 * localization, applies migrations and starts version tracking. Subclasses supply every
 * platform-specific service through the abstract Get* factories.
 */
using System;
using Quaritro.Ping.SydaTia;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Devices;

using Quaritro.Xamarin.CrossPlatform;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Postcard.Mobile.Client.Sydatia.Core.DI;
using Postcard.Mobile.Client.Sydatia.Core.Interactions;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Data;
using Postcard.Mobile.Api.Client;
using Quaritro.Xamarin.Localize.Extensions.CrossPlatform.Helpers;
using Microsoft.EntityFrameworkCore;
using Postcard.Mobile.Client.Sydatia.Core.Analytics.FBAppEvent.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Analytics.Google.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Tools.Server;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Microsoft.Maui.ApplicationModel;

namespace Postcard.Mobile.Client.Sydatia.Core.Platform
{
    public abstract class CrossPlatformImplementation : Quaritro.Xamarin.CrossPlatform.CrossPlatform
    {
        /// <summary>
        /// Set only inside ConfigureServiceProvider, so it reads null until that method has run.
        /// </summary>
        public IServiceProvider ServiceProvider { get; private set; }

        protected override IServiceProvider ConfigureServiceProvider(IServiceCollection serviceCollection)
        {
            // Platform registrations go first. With the default container the last registration of
            // a service type wins single resolution, so a duplicate type registered by the
            // Configure* chain below would take precedence over them.
            CustomPlatformService(serviceCollection);

            serviceCollection
                .ConfigureAuth()
                .ConfigurePreferences()
                .ConfigureClientServices()
                .ConfigureAutoMapper()

                .ConfigureCrossControllers()
                .ConfigureLocalizedModels()
                .ConfigureRepositories()
                .ConfigureSettings()
                .ConfigureStores()
                .ConfigureValidators()
                .ConfigureViewModels();

            serviceCollection.AddLogging();

            ServiceProvider = serviceCollection.BuildServiceProvider();
            
            return ServiceProvider;
        }

        protected override void ConfigureService(IServiceCollection serviceCollection)
        {
            base.ConfigureService(serviceCollection);
            // The Ping client always points at the production URL and private key read from
            // UserSecretsManager settings; no condition here selects another environment.
            serviceCollection.AddPingClient(option =>
            {
                option.BaseUrl = UserSecretsManager.Settings["PingUrlProd"];
                option.Environment = PingEnvironment.Production;
                option.PrivateKey = UserSecretsManager.Settings["GcmProductionPrivateKey"];
            });
            serviceCollection.AddTransient<IFolderOrganizerService, FolderOrganizerService>();
            // MigrationService is built by hand with the folder organizer resolved from the same
            // provider, which is why IFolderOrganizerService is registered just above.
            serviceCollection.AddTransient<IMigrationService>(provider => new MigrationService(provider.GetRequiredService<IFolderOrganizerService>()));
            serviceCollection.AddLocalize();
            // The database path is fetched from IDatabaseConfigurationService when options are
            // built for a scope. That service must therefore be resolvable before any DataContext
            // is requested. Context and options are both scoped, giving one context per scope.
            serviceCollection.AddDbContext<DataContext>((IServiceProvider provider, DbContextOptionsBuilder optionsBuilder) =>
                {
                    var databasePath = provider.GetRequiredService<IDatabaseConfigurationService>().FullPath;
                    optionsBuilder
                        .EnableServiceProviderCaching()
                        .UseSqlite($"Data Source={databasePath}");
                },
                contextLifetime: ServiceLifetime.Scoped,
                optionsLifetime: ServiceLifetime.Scoped
            );
            // Lets consumers that request the base DbContext type receive a DataContext, also
            // scoped.
            serviceCollection.AddScoped<DbContext, DataContext>();

            // OneSignal is initialised only on physical hardware, so emulators and simulators skip
            // it.
            if (DeviceInfo.DeviceType == DeviceType.Physical)
            {
                InitOneSignal();
            }
        }
        protected override void Configure(IApplicationBuilder app)
        {
            base.Configure(app);
            
            // Register default interactions
            InteractionRegisters.RegisterDefaultInteractions();
            app.UseLocalize();
            
            // Migrations run here, once the container exists and interactions and localization are
            // set up. An exception thrown by ApplyMigrations propagates out of Configure, so
            // VersionTracking.Track would not be reached.
            var migrationManager = app.ApplicationServices.GetRequiredService<IMigrationService>();
            migrationManager.ApplyMigrations();

            VersionTracking.Track();
        }
        /// <summary>
        /// Virtual so a platform can extend these registrations; an override that skips the base
        /// call loses all of them. Most entries wrap a factory in a lambda, so transient ones call
        /// the factory again on every resolution.
        /// </summary>
        protected virtual void CustomPlatformService(IServiceCollection serviceCollection)
        {
            serviceCollection.AddScoped(_ => GetUserAgent());
            serviceCollection.AddTransient(_ => GetDispatcherHelper());
            // The method group matches Func<IServiceProvider, T>, so GetDeviceInfoProvider runs
            // once with the container and its result is shared.
            serviceCollection.AddSingleton(GetDeviceInfoProvider);
            serviceCollection.AddTransient(_ => GetFBAppEvent());
            serviceCollection.AddTransient(_ => GetFirebaseAnalytics());
            // The singleton is built from services fetched with GetService, which returns null
            // rather than throwing if one is unregistered. Because those two are transient, the
            // singleton keeps the instances it received at its first resolution.
            serviceCollection.AddSingleton(provider =>
            {
                var fbAppEventService = provider.GetService<IFBAppEventService>();
                var firebaseAnalyticsEventService = provider.GetService<IFirebaseAnalyticsEventService>();

                return GetPostcardAnalyticsEventService(fbAppEventService, firebaseAnalyticsEventService);
            });
            serviceCollection.AddTransient(_ => GetCultureInfosService());
            // L.language is read when the service is resolved, not when it is registered, so each
            // resolution picks up the language current at that moment.
            serviceCollection.AddTransient<ILangProviderService>(_ => new LangProviderService(
                L.language));
            serviceCollection.AddTransient(_ => GetServerConfiguration());
            serviceCollection.AddTransient(_ => GetAddressFormatterService());
            serviceCollection.AddTransient(_ => GetQRCodeScanService());
            serviceCollection.AddTransient(_ => GetAppConfigurationService());
            serviceCollection.AddTransient(_ => GetCardHttpResourceService());
            serviceCollection.AddTransient(_ => GetCardRatio());
            // Dependencies are fetched with GetService, so a missing registration passes null into
            // the factory instead of failing here; the city updater below behaves the same way.
            serviceCollection.AddTransient(provider =>
            {
                var countryService = provider.GetService<ICountryService>();
                var clientAppSettings = provider.GetService<IClientAppSettings>();
                var crashTrackerService = provider.GetService<ICrashTrackerService>();
                return GetCountryUpdaterService(countryService, clientAppSettings, crashTrackerService);
            });
            serviceCollection.AddTransient(provider =>
            {
                var countryService = provider.GetService<ICountryService>();
                var cityService = provider.GetService<ICityService>();
                var clientAppSettings = provider.GetService<IClientAppSettings>();
                var recipientService = provider.GetService<IRecipientService>();
                var crashTrackerService = provider.GetService<ICrashTrackerService>();
                return GetCityUpdaterService(countryService, cityService, clientAppSettings, recipientService, crashTrackerService);
            });
            serviceCollection.AddTransient(provider =>
            {
                var clientAppSettings = provider.GetService<IClientAppSettings>();
                return GetAlertTriggerService(clientAppSettings);
            });
            serviceCollection.AddTransient(_ => GetAppLinkOpener());
            serviceCollection.AddTransient(_ => GetAppInfosService());
            serviceCollection.AddTransient(_ => GetFirebaseCrashlyticsUserPropertiesSenderService());
            serviceCollection.AddTransient(_ => GetCrashTrackerService());
            serviceCollection.AddTransient(_ => GetBirthdayNotificationManager());
        }

        protected virtual IDispatcherHelper GetDispatcherHelper()
        {
            return new Services.DispatcherHelper();
        }
        /// <summary>
        /// Each abstract factory below is supplied by the platform subclass and invoked from the
        /// lambdas in CustomPlatformService. GetAppConfigurationService is also called directly by
        /// InitOneSignal.
        /// </summary>
        protected abstract IUserAgentService GetUserAgent();
        protected abstract IBirthdayNotificationManager GetBirthdayNotificationManager();
        protected abstract ICrashTrackerService GetCrashTrackerService();
        protected abstract ICrashlyticsUserPropertiesSenderService GetFirebaseCrashlyticsUserPropertiesSenderService();
        protected abstract IDeviceInfoProvider GetDeviceInfoProvider(IServiceProvider provider);
        protected abstract IFBAppEventService GetFBAppEvent();
        protected abstract IFirebaseAnalyticsEventService GetFirebaseAnalytics();
        /// <summary>
        /// Receives already-resolved services, either of which may be null.
        /// </summary>
        protected abstract IPostcardAnalyticsEventService GetPostcardAnalyticsEventService(IFBAppEventService fbAppEventService, IFirebaseAnalyticsEventService firebaseAnalyticsEventService);
        protected abstract ICultureInfosService GetCultureInfosService();
        protected abstract IServerConfiguration GetServerConfiguration();
        protected abstract IAddressFormatterService GetAddressFormatterService();
        protected abstract IQRCodeScanService GetQRCodeScanService();
        protected abstract IAppConfigurationService GetAppConfigurationService();
        protected abstract ICardHttpResourceService GetCardHttpResourceService();
        protected abstract ICountryUpdaterService GetCountryUpdaterService(ICountryService countryService, IClientAppSettings clientAppSettings, ICrashTrackerService crashTrackerService);
        protected abstract ICityUpdaterService GetCityUpdaterService(ICountryService countryService, ICityService cityService, IClientAppSettings clientAppSettings, IRecipientService recipientService, ICrashTrackerService crashTrackerService);
        protected abstract ICardRatio GetCardRatio();
        protected abstract IAlertTriggerService GetAlertTriggerService(IClientAppSettings clientAppSettings);
        protected abstract IAppLinkOpener GetAppLinkOpener();
        protected abstract IAppInfosService GetAppInfosService();
        /// <summary>
        /// Gets an IAppConfigurationService straight from the factory rather than from the
        /// container and reads OneSignalAppId. When that id is null it returns without
        /// initialising, leaving OneSignal off.
        /// </summary>
        void InitOneSignal()
        {
            var oneSignalAppId = GetAppConfigurationService().OneSignalAppId;
            if (oneSignalAppId is null) { return; }

            OneSignalSDK.DotNet.OneSignal.Initialize(oneSignalAppId);
        }
    }
}
