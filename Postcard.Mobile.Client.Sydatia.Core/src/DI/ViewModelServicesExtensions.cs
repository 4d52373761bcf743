/*
 * Registers the app's view models with the DI container, all with transient lifetime, so each
 * resolution creates a new instance rather than sharing state between screens. Most entries are
 * plain concrete types that the container builds through their constructors. The item collections
 * for the splash info and settings screens come instead from factories that read
 * GeneratedViewModels. The method returns the same collection so it can be chained with the other
 * Configure extensions.
 */
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Account;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Credits;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Register;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.SignIn;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Startup;
using System.Collections.Generic;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Generated;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.TabBar;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Upload;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Webview;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.QRCode;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Card;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.DebugInfo;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.SplashInfos;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization.Resources;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.AddressValidation;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Consents;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.SignIn;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Home;

namespace Postcard.Mobile.Client.Sydatia.Core.DI;

internal static class ViewModelServicesExtensions
{
    internal static IServiceCollection ConfigureViewModels(this IServiceCollection services)
    {
        // Transient: a screen resolving the same view model twice gets two separate objects with
        // independent state.
        services.AddTransient<StartUpViewModel>();
        services.AddTransient<AccountViewModel>();
        services.AddTransient<EditAccountViewModel>();
        services.AddTransient<CreditsViewModel>();
        services.AddTransient<CreditsTransferViewModel>();
        services.AddTransient<SignInViewModel>();
        services.AddTransient<SignInWelcomeViewModel>();
        services.AddTransient<RegisterViewModel>();
        services.AddTransient<ReturnAddressViewModel>();
        services.AddTransient<SplashInfosViewModel>();
        services.AddTransient<SettingsViewModel>();
        // The factory returns whatever GeneratedViewModels.SplashInfosItemViewModels yields on
        // each resolution, so the transient lifetime only guarantees a fresh collection if that
        // member builds one.
        services.AddTransient<IEnumerable<SplashInfosItemViewModel>>(_ => GeneratedViewModels.SplashInfosItemViewModels);
        // This and the next line register the same service type. With Microsoft's container, a
        // single resolution of IEnumerable<SettingsItemViewModel> takes the last registration, the
        // logged-out list. Resolving an enumerable of that type returns both lists, in
        // registration order. Swapping these two lines therefore changes which list a plain
        // resolution receives.
        services.AddTransient<IEnumerable<SettingsItemViewModel>>(_ => GeneratedViewModels.SettingsItemViewModelsLoggedIn);
        services.AddTransient<IEnumerable<SettingsItemViewModel>>(_ => GeneratedViewModels.SettingsItemViewModelsLoggedOut);
        services.AddTransient<PostcardVersoViewModel>();
        services.AddTransient<CardsHistoryViewModel>();
        services.AddTransient<CardItemViewModel>();
        services.AddTransient<HistoryViewModel>();
        services.AddTransient<RecipientItemViewModel>();
        services.AddTransient<RecipientListViewModel>();
        services.AddTransient<CountryViewModel>();
        services.AddTransient<CountryItemViewModel>();
        services.AddTransient<CityViewModel>();
        services.AddTransient<CityItemViewModel>();
        services.AddTransient<TabBarViewModel>();
        services.AddTransient<UploadViewModel>();
        services.AddTransient<EndUploadViewModel>();
        services.AddTransient<WebviewViewModel>();
        services.AddTransient<QrCodeScanViewModel>();
        services.AddTransient<CardAddressViewModel>();
        services.AddTransient<AlertViewModel>();
        services.AddTransient<DebugInfoViewModel>();
        services.AddTransient<CustomizationViewModel>();
        services.AddTransient<OverlayMenuViewModel>();
        services.AddTransient<CustomizationOverlayViewModel>();
        services.AddTransient<CustomizationFilterViewModel>();
        services.AddTransient<CustomizationStickersViewModel> ();
        services.AddTransient<CustomizationContainerViewModel>();
        services.AddTransient<CustomizationTextViewModel>();
        services.AddTransient<AddTextViewModel>();
        services.AddTransient<AddTextItemViewModel>();
        services.AddTransient<AddressValidationResultViewModel>();
        services.AddTransient<AddressValidationResultSectionViewModel>();
        services.AddTransient<AddressValidationResultItemViewModel>();
        services.AddTransient<ReadyToSendViewModel>();
        services.AddTransient<PostcardViewModel>();
        services.AddTransient<ConsentsViewModel>();
        services.AddTransient<SingleSignOnViewModel>();
        services.AddTransient<PostcardMessageViewModel>();
        services.AddTransient<CreateOrEditContactViewModel>();
        services.AddTransient<ContactListViewModel>();
        services.AddTransient<HomeViewModel>();
        services.AddTransient<RecentContactsViewModel>();
        services.AddTransient<ContactsBirthdayViewModel>();
        // Returning the collection lets the caller chain further Configure calls.
        services.AddTransient<HomeCardsViewModel>();

        return services;
    }
}
