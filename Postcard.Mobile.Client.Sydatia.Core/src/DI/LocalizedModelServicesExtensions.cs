/*
 * Registers the localized text models with the container as scoped. Within one scope every
 * consumer of a given model receives the same instance, while a new scope builds fresh ones. The
 * method only adds descriptors and returns the collection for chaining, and no model is
 * constructed until it is first resolved.
 */
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Account;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.AddressValidation;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Alert;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.City;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Country;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Credits;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Customization;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.DebugInfo;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Exception;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.History;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Language;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.QRCodeScan;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Register;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Settings;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.SignIn;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Splash;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Upload;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Video;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Webview;
using Microsoft.Extensions.DependencyInjection;

namespace Postcard.Mobile.Client.Sydatia.Core.DI
{
    internal static class LocalizedModelServicesExtensions
    {
        /// <summary>
        /// Scoped rather than transient: two controllers resolved in the same scope that ask for
        /// the same model share one instance, so a change one makes is visible to the other.
        /// </summary>
        internal static IServiceCollection ConfigureLocalizedModels(this IServiceCollection services)
        {
            // Order among distinct types does not matter. For a type with more than one
            // descriptor, a single resolve returns the last descriptor and an IEnumerable resolve
            // returns all of them.
            services.AddScoped<GeneralLocalizedModel>();
            services.AddScoped<LanguageLocalizedModel>();
            services.AddScoped<CreditsLocalizedModel>();
            services.AddScoped<CreditsTransferLocalizedModel>();
            services.AddScoped<SettingsLocalizedModel>();
            services.AddScoped<SplashLocalizedModel>();
            services.AddScoped<SignInLocalizedModel>();
            services.AddScoped<AccountLocalizedModel>();
            services.AddScoped<EditAccountLocalizedModel>();
            services.AddScoped<CountryLocalizedModel>();
            services.AddScoped<CityLocalizedModel>();
            services.AddScoped<HistoryLocalizedModel>();
            services.AddScoped<SignInLocalizedModel>();
            services.AddScoped<SignInWelcomeLocalizedModel>();
            services.AddScoped<UploadLocalizedModel>();
            services.AddScoped<EndUploadLocalizedModel>();
            services.AddScoped<WebviewLocalizedModel>();
            services.AddScoped<RegisterLocalizedModel>();
            services.AddScoped<ReturnAddressLocalizedModel>();
            services.AddScoped<QRCodeScanLocalizedModel>();
            services.AddScoped<PostcardLocalizedModel>();
            services.AddScoped<AlertLocalizedModel>();
            services.AddScoped<DebugInfoLocalizedModel>();
            services.AddScoped<ExceptionLocalizedModel>();
            services.AddScoped<VideoTrimmerLocalizedModel>();
            services.AddScoped<CustomizationLocalizedModel>();
            services.AddScoped<OverlayMenuLocalizedModel>();
            services.AddScoped<AddTextLocalizedModel>();
            services.AddScoped<AddressValidationLocalizedModel>();
            services.AddScoped<ReadyToSendLocalizedModel>();

            return services;
        }
    }
}
