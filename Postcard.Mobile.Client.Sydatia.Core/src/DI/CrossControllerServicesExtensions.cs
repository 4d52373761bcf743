/*
 * Registers the cross controllers with the container, all as transient, so each resolve builds a
 * new instance and no controller state carries over from one resolve to the next. The method only
 * adds descriptors and returns the same collection for chaining. Each controller's own
 * dependencies must be registered elsewhere, and the container checks them only when that
 * controller is first resolved.
 */
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Account;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Credits;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.ReturnAddress;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Splash;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.SignIn;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Recipients;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Upload;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.History;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Webview;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Alert;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.AddressValidation;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Customization;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Customization.Resources;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.QRCode;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.DebugInfo;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Contact;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.StartUp;

namespace Postcard.Mobile.Client.Sydatia.Core.DI
{
    internal static class CrossControllerServicesExtensions
    {
        /// <summary>
        /// Each type appears once in this list, so registration order has no effect on which
        /// descriptor a resolve uses.
        /// </summary>
        internal static IServiceCollection ConfigureCrossControllers(this IServiceCollection services)
        {
            services.AddTransient<AccountCrossController>();
            services.AddTransient<EditAccountCrossController>();
            services.AddTransient<CreditsCrossController>();
            services.AddTransient<CreditsTransferCrossController>();
            services.AddTransient<SignInWelcomeCrossController>();
            services.AddTransient<ReturnAddressCrossController>();
            services.AddTransient<SplashCrossController>();
            services.AddTransient<PostcardCrossController>();
            services.AddTransient<RecipientListCrossController>();
            services.AddTransient<PostcardCountryListCrossController>();
            services.AddTransient<PostcardCityListCrossController>();
            services.AddTransient<CardsHistoryCrossController>();
            services.AddTransient<HistoryCrossController>();
            services.AddTransient<CardItemCrossController>();
            services.AddTransient<QRCodeScanCrossController>();
            services.AddTransient<UploadCrossController>();
            services.AddTransient<EndUploadCrossController>();
            services.AddTransient<WebviewCrossController>();
            services.AddTransient<AlertCrossController>();
            // The open generic registration lets the container close AlertCrossController<T> for
            // any T on request. It is separate from the non-generic AlertCrossController above,
            // which resolves on its own.
            services.AddTransient(typeof(AlertCrossController<>));
            services.AddTransient<DebugInfoCrossController>();
            // The customization controllers are transient like the rest. The sticker, overlay,
            // filter, container and text controllers each start from a new instance on every
            // resolve.
            services.AddTransient<CustomizationStickersCrossController>();
            services.AddTransient<CustomizationOverlayCrossController>();
            services.AddTransient<CustomizationFilterCrossController>();
            services.AddTransient<CustomizationContainerCrossController>();
            services.AddTransient<CustomizationTextCrossController>();
            services.AddTransient<AddTextCrossController>();
            services.AddTransient<ReadyToSendCrossController>();
            services.AddTransient<AddressValidationCrossController>();
            services.AddTransient<SingleSignOnCrossController>();
            services.AddTransient<StartUpCrossController>();
            services.AddTransient<SettingsCrossController>();
            services.AddTransient<CreateContactCrossController>();

            return services;
        }
    }
}
