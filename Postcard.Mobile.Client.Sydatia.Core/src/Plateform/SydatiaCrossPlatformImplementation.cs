/*
 * Extends the shared platform setup with the Ping client and this app's service registrations.
 * ConfigureService adds the Ping client on top of the base registrations. ConfigureServiceProvider
 * first runs CustomPlatformService, then the chained Configure extensions, and only then hands the
 * collection to the base, so these registrations are in place before that call. Subclasses supply
 * the user agent through GetUserAgent.
 */
using System;
using Quaritro.Ping.SydaTia;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.DI;
using Postcard.Mobile.Client.Core;
using Postcard.Mobile.Client.Core.Platform;

namespace Postcard.Mobile.Client.Sydatia.Core.Plateform
{
    public abstract class SydatiaCrossPlatformImplementation : CrossPlatformImplementation
    {
        /// <summary>
        /// Factory for the user agent, invoked when a scope first resolves IUserAgentService rather
        /// than at registration time.
        /// </summary>
        protected abstract IUserAgentService GetUserAgent();

        protected override void ConfigureService(IServiceCollection serviceCollection)
        {
            base.ConfigureService(serviceCollection);

            // Ping Id
            serviceCollection.AddPingClient(option =>
                {
                    option.BaseUrl = "https://api.mailcarrier.example";
                    option.Environment = PingEnvironment.Prod;
                    option.PrivateKey = UserSecretsManager.Settings["GcmProductionPrivateKey"];
                });
        }

        protected override IServiceProvider ConfigureServiceProvider(IServiceCollection serviceCollection)
        {
            CustomPlatformService(serviceCollection);
            serviceCollection
                .ConfigureAuth() // must be call BEFORE ConfigureClientServices
                .ConfigureAutoMapper()
                .ConfigureCrossControllers()
                .ConfigureViewModels()
                .ConfigurePreferences()
                .ConfigureClientServices();

            return base.ConfigureServiceProvider(serviceCollection);
        }

        protected override void CustomPlatformService(IServiceCollection serviceCollection)
        {
            base.CustomPlatformService(serviceCollection);
            serviceCollection.AddScoped(_ => GetUserAgent());
        }
    }
}
