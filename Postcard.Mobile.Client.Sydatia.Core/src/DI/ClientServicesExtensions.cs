/*
 * Registers the app's HTTP clients, their message handlers and configurations, and the domain
 * services with the container, then returns the same collection for chaining. The HTTP client
 * factory builds the typed Postcard client. Each new client takes its base address from
 * IServerConfiguration and gets version, platform, user-agent and JSON Accept headers from
 * AddDefaultHeaders. The Facebook and address-validation configurations read their endpoints, and
 * the address-validation key, from UserSecretsManager.Settings when they are resolved.
 */
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Authorization;
using Postcard.Mobile.Api.Client.Http;
using Postcard.Mobile.Api.Client.Http.Configuration;
using Postcard.Mobile.Api.Client.Http.Handlers;
using Quaritro.Sydatia.AddressValidation.Api.Client.Http;
using Quaritro.Sydatia.AddressValidation.Api.Client.Http.Configuration;
using Quaritro.Facebook.Api.Client.Http;
using Quaritro.Facebook.Api.Client.Http.Configuration;
using Postcard.Mobile.Client.Sydatia.Core.Platform;
using Postcard.Mobile.Client.Sydatia.Core.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services.Resources;
using Postcard.Mobile.Tools.Server;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using System.Net.Http.Headers;
using Postcard.Mobile.Client.Sydatia.Core.Handler;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.DI
{
    internal static class ClientServicesExtensions
    {
        internal static IServiceCollection ConfigureClientServices(
            this IServiceCollection services)
        {
            // The factory resolves handlers each time it builds a handler chain, so they are
            // registered as transient rather than shared.
            services.AddTransient<CookieDelegatingHandler>();
            services.AddTransient<ObsoleteAppVersionExceptionHandler>();
            services.AddTransient<NoNetworkConnectivityHandler>();
            services.AddScoped<HttpPostcardClientConfiguration>();
            services.AddScoped<HttpFacebookClient>();
            // The lambda runs for every HttpPostcardClient the factory creates, so a changed
            // ServerURL is picked up by the next client. new Uri throws if the URL is null or not
            // absolute. Handlers wrap in the order added. A request passes through
            // NoNetworkConnectivityHandler, then CookieDelegatingHandler, then
            // ObsoleteAppVersionExceptionHandler before reaching the network, and the response
            // comes back in reverse order.
            services
                .AddHttpClient<IPostcardClient, HttpPostcardClient>((serviceProvider, client) =>
                {
                    var serverSettings = serviceProvider.GetRequiredService<IServerConfiguration>();
                    client.BaseAddress = new Uri(serverSettings.Server.ServerURL);
                    AddDefaultHeaders(client, serviceProvider);
                })
                .AddHttpMessageHandler<NoNetworkConnectivityHandler>()
                .AddHttpMessageHandler<CookieDelegatingHandler>().AddHttpMessageHandler<ObsoleteAppVersionExceptionHandler>();
            // A factory lambda is needed because the constructor takes the URL string from
            // UserSecretsManager. Being scoped, the lookup runs once per scope, at first resolve.
            services.AddScoped<HttpFacebookClientConfiguration>(_ =>
                new HttpFacebookClientConfiguration(UserSecretsManager.Settings["FacebookGraphUrl"], true));
            services.AddScoped<HttpSydatiaAddressValidationClient>();
            // Transient, so every resolve builds a fresh configuration. The nested initializer
            // does not replace HttpClient. It adds x-api-key to the DefaultRequestHeaders of the
            // client the constructor already created.
            services.AddTransient<HttpSydatiaAddressValidationClientConfiguration>(_ =>
                new HttpSydatiaAddressValidationClientConfiguration(UserSecretsManager.Settings["AddressValidationUrlProd"], true)
                {
                    HttpClient =
                    {
                        DefaultRequestHeaders =
                        {
                            { "x-api-key", UserSecretsManager.Settings["AddressValidationApiKeyProd"]}
                        }
                    }
                });
            // Scoped from here on: each DI scope holds one instance per service, shared by
            // everything resolved in it.
            services.AddScoped<CrossPlateformResourcesHelper>();
            services.AddScoped<ICardFolderService, CardFolderService>();
            services.AddScoped<IRegisterService, RegisterService>();
            services.AddScoped<IReturnAddressService, ReturnAddressService>();
            services.AddScoped<IAuthorizationServiceConfiguration, AuthorizationServiceConfiguration>();
            services.AddScoped<IRecipientService, RecipientService>();
            services.AddScoped<ICityService, CityService>();
            services.AddScoped<ICountryService, CountryService>();
            services.AddScoped<ICardService, CardService>();
            services.AddScoped<IPhotoService, PhotoService>();
            services.AddScoped<IVideoService, VideoService>();
            services.AddScoped<IUploadService, UploadService>();
            services.AddScoped<IShareService, ShareService>();
            services.AddScoped<IConnectivityService, ConnectivityService>();
            services.AddScoped<IExceptionsInteractionHandler, ExceptionsInteractionHandler>();
            services.AddScoped<IFacebookAlbumService, FacebookAlbumService>();
            services.AddScoped<IUserProfileVerificationService, UserProfileVerificationService>();
            services.AddScoped<StickersService>();
            services.AddScoped<OverlaysService>();
            services.AddScoped<IHitService, HitService>();
            services.AddScoped<IUserPropertiesSenderService, UserPropertiesSenderService>();
            services.AddScoped<IOneSignalTagsSenderService, OneSignalTagsService>();
            services.AddScoped<IAppLinkHandlerService, AppLinkHandlerService>();
            services.AddScoped<IContactSynchronizerService, ContactSynchronizerService>();
            services.AddScoped<IRecipientsMigrationService, RecipientsMigrationService>();
            // Unlike its neighbours, the address formatter is transient, so each consumer gets its
            // own instance.
            services.AddTransient<ISydatiaAddressFormatterService, AddressFormattedService>();
            services.AddScoped<IContactService, ContactService>();
            services.AddScoped<IAddressValidationService, AddressValidationService>();
            services.AddScoped<IDatabaseConfigurationService, DatabaseConfigurationService>();

            return services;
        }

        /// <summary>
        /// Runs inside the typed-client lambda, once per created client. Add with the User-Agent
        /// name parses the value and throws FormatException if it is not a valid product list.
        /// </summary>
        private static void AddDefaultHeaders(this HttpClient client, IServiceProvider provider)
        {
            var userAgentService = provider.GetRequiredService<IUserAgentService>();

            client.DefaultRequestHeaders.Add("X-AppVersion", VersionTracking.CurrentVersion);
            client.DefaultRequestHeaders.Add("X-Platform", DeviceInfo.Platform.ToString());
            client.DefaultRequestHeaders.Add("User-Agent", userAgentService.UserAgent);
            // Clearing first leaves application/json as the only Accept value.
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }
    }
}
