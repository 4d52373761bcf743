/*
 * Exercises the app's core layer without the phone: its validators, AutoMapper profiles, address
 * validation, user profile verification, reactive view model properties and card upload, the last
 * three against the test server. The constructor points FileSystem.AppDataDirectory at a fresh
 * temp folder and initializes Platform, which registers the language, culture and localized models
 * that the core's classes look up. The "core" collection therefore runs its tests one at a time.
 * Client builds the HTTP client with the app's handler chain, which takes its cookie from
 * CookieStore. SignedIn registers a fresh account and saves its login cookie there, so later
 * client calls are authenticated. Recorder stands in for the platform callbacks and records them
 * in order.
 */
using System.Net.Http.Json;
using AutoMapper;
using FluentValidation.Results;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Api.Client.Http;
using Postcard.Mobile.Api.Client.Http.Configuration;
using Postcard.Mobile.Api.Client.Http.Handlers;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.AutoMapper;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.AddressValidation;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Credits;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Register;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Settings;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.SignIn;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services.Stores;
using Postcard.Mobile.Client.Sydatia.Core.Settings;
using Postcard.Mobile.Client.Sydatia.Core.Validators;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Credits;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Register;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;
using Postcard.Mobile.Data;
using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Data.Entities.Owned;
using Postcard.Mobile.Data.Repositories;
using Quaritro.Persistence.UnitOfWorks;
using Quaritro.Sydatia.AddressValidation.Api.Client.Http;
using Quaritro.Sydatia.AddressValidation.Api.Client.Http.Configuration;
using Quaritro.Xamarin.CrossPlatform;
using ReactiveUI;
using Xunit;
using L = Postcard.Mobile.Client.LocalizedStrings;

namespace Postcard.Tests;

/// <summary>Postcard.Mobile.Client.Sydatia.Core reads ServiceLocator.Current and the app data folder, both process-wide: these tests run alone.</summary>
[CollectionDefinition("core", DisableParallelization = true)]
public class CoreCollection : ICollectionFixture<ServerFixture>
{
}

[Collection("core")]
public class CoreTests : IDisposable
{
    private readonly ServerFixture _server;
    /// <summary>
    /// A per-test SQLite file under the temp folder, named by a GUID; Dispose deletes it after
    /// clearing the pools that hold it open.
    /// </summary>
    private readonly string _db = Path.Combine(Path.GetTempPath(), $"core-{Guid.NewGuid():N}.db");

    public CoreTests(ServerFixture server)
    {
        _server = server;
        // A new temp folder for each test, deleted with its content on dispose.
        FileSystem.AppDataDirectory = Directory.CreateTempSubdirectory().FullName;
        // Runs Platform's ConfigureService registrations for this test.
        new Platform().Init();
    }

    public void Dispose()
    {
        SqliteConnection.ClearAllPools();
        File.Delete(_db);
        Directory.Delete(FileSystem.AppDataDirectory, true);
    }

    /// <summary>What the platform registers that Postcard.Mobile.Client.Sydatia.Core's view models, validators and profiles look up.</summary>
    private class Platform : CrossPlatform, ICultureInfosService
    {
        public bool IsRTL => false;
        public bool IsLTR => true;
        public string DefaultCountryISOCode => "BE";
        public string DefaultCountryName => "Belgium";

        protected override void ConfigureService(IServiceCollection services)
        {
            // Transient, with language "en", so the localized texts match the English strings the
            // assertions compare against L.
            services.AddTransient<ILangProviderService>(_ => new LangProviderService("en"));
            // The same Platform instance answers ICultureInfosService, with Belgium as the default
            // country.
            services.AddSingleton<ICultureInfosService>(this);
            services.AddScoped<ReturnAddressLocalizedModel>();
            services.AddScoped<RegisterLocalizedModel>();
        }
    }

    /// <summary>The platform's and the screen's side of the services under test: records what they are told.</summary>
    private sealed class Recorder : IExceptionsInteractionHandler, ICrashTrackerService, IUserProfileVerificationServiceDelegate, IAppInfosService, IConnectivityService
    {
        /// <summary>
        /// Exception type names and callback results in call order; the profile test compares the
        /// whole list.
        /// </summary>
        public readonly List<string> Calls = new();
        /// <summary>
        /// Returned by CheckConnectivity, which never calls either callback; set it to false to act
        /// offline.
        /// </summary>
        public bool Online = true;
        /// <summary>
        /// The profile version the app reports; the profile test raises it to 4 to get the update
        /// prompt.
        /// </summary>
        public int UserInfoVersion { get; set; } = 3;
        public string AppleStoreAppId => null;
        public string GooglePlayAppId => null;
        public EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged { get; set; }
        public bool CheckConnectivity(Action onInternetConnection = null, Action onNoInternetConnection = null) => Online;
        public void Handle(Exception exception) => Calls.Add(exception.GetType().Name);
        /// <summary>
        /// Records on the thread pool, and the returned task completes once the call is added.
        /// </summary>
        public Task HandleAsync(Exception exception) => Task.Run(() => Handle(exception));
        public void TrackError(Exception ex, Dictionary<string, string> metaData = null) => Calls.Add(ex.GetType().Name);
        public void Log(string message) { }
        public void OnShouldShowAlertAcceptCGU() => Calls.Add("accept cgu");
        public void OnShouldShowAlertNeedUpdateProfile() => Calls.Add("update profile");
        public void OnContinue() => Calls.Add("continue");
        public void OnConsultCGU(string cguUrl) => Calls.Add(cguUrl);
        public void OnRefused() => Calls.Add("refused");
    }

    /// <summary>The mapper as Postcard.Mobile.Client.Sydatia.Core's ConfigureAutoMapper registers it (its profiles' assembly).</summary>
    private static IMapper Mapper() => new ServiceCollection().AddAutoMapper(typeof(RecipientProfile)).BuildServiceProvider().GetRequiredService<IMapper>();

    /// <summary>Each failing property with its first message (the one a screen shows).</summary>
    private static Dictionary<string, string> Errors(ValidationResult result) => result.Errors.GroupBy(e => e.PropertyName).ToDictionary(g => g.Key, g => g.First().ErrorMessage);

    /// <summary>
    /// Builds strings that test each field's limit: Long(100) passes where Long(101) fails a limit
    /// of 100.
    /// </summary>
    private static string Long(int length) => new('x', length);

    /// <summary>The Postcard client as Postcard.Mobile.Client.Sydatia.Core's DI builds it, its cookie in the app's CookieStore.</summary>
    private HttpPostcardClient Client() => new(
        new HttpClient(new NoNetworkConnectivityHandler { InnerHandler = new CookieDelegatingHandler(new CookieStore()) { InnerHandler = new ObsoleteAppVersionExceptionHandler { InnerHandler = new HttpClientHandler { UseCookies = false } } } })
        { BaseAddress = new Uri(_server.Url) },
        new HttpPostcardClientConfiguration(new LangProviderService("en")));

    /// <summary>Registers an account, signs in and keeps the cookie as LoginService does.</summary>
    private async Task<(HttpPostcardClient Client, string Email)> SignedIn()
    {
        var (client, email) = (Client(), $"{Guid.NewGuid():N}@example.org");
        await client.Account.CreateAsync(3, new UserRegisterBindingModel { Email = email, Password = "pw", ConfirmPassword = "pw" });
        // A plain HttpClient logs in to get the Set-Cookie header.
        var login = await new HttpClient().PostAsJsonAsync($"{_server.Url}/api/account/Login", new { UserName = email, Password = "pw" });
        // The client's CookieDelegatingHandler reads from CookieStore, so saving the first cookie
        // here signs the client in; clearing the store later signs it out.
        await new CookieStore().SaveAsync(new PostCookie(login.Headers.GetValues("Set-Cookie").First()));
        return (client, email);
    }

    private static Card NewCard()
    {
        var belgium = new Country { CountryCode = "BE", NameEN = "Belgium", NameFR = "Belgique", NameNL = "België" };
        // The box fills the upload's street line, and the city carries its country for the
        // mapping.
        var recipient = new Recipient { FirstName = "Ann", LastName = "Lee", Street = "Rue Haute", Number = "1", Box = "b", State = "", City = new City { Name = "LIEGE", PostalCode = "4000", Country = belgium }, Country = belgium };
        var card = new Card { Message = "Hello", Photo = new Photo { Transforms = "crop" }, FontSettings = new FontSettings { Name = "Lora", Size = 12, Color = 0xFF0000 } };
        // Exactly one recipient, which CardValidator requires.
        card.CardAddresses.Add(new CardAddress { Recipient = recipient });
        return card;
    }

    [Fact]
    public void ContactValidator_RequiresNameStreetNumberCityAndPostalCode_WithinTheirLengths()
    {
        var contact = new CreateOrEditContactViewModel();
        var validator = new CreateContactValidator();

        // An empty contact fails only the six required fields.
        var empty = Errors(validator.Validate(contact));
        (contact.FirstName, contact.LastName, contact.Company, contact.Street, contact.Number) = (Long(101), Long(101), Long(101), Long(101), Long(11));
        (contact.Box, contact.CityName, contact.State, contact.PostalCode) = (Long(11), Long(101), Long(81), Long(31));
        // Each of the nine fields is one past its limit, so each fails once.
        var tooLong = Errors(validator.Validate(contact));
        (contact.FirstName, contact.LastName, contact.Company, contact.Street, contact.Number) = ("Ann", "Lee", Long(100), Long(100), "12B");
        (contact.Box, contact.CityName, contact.State, contact.PostalCode) = (Long(10), "Liège", Long(80), "4000");

        Assert.Equal(new[] { "CityName", "FirstName", "LastName", "Number", "PostalCode", "Street" }, empty.Keys.Order());
        Assert.Equal(L.recipient_address_empty_number, empty["Number"]);
        Assert.Equal(9, tooLong.Count);
        Assert.Equal((string.Format(L.recipient_address_max_char_reached, 10), string.Format(L.recipient_address_max_char_reached, 80)), (tooLong["Box"], tooLong["State"]));
        // Exactly at each limit, for example 100 for Company and Street, 10 for Box and 80 for
        // State, the contact is valid.
        Assert.True(validator.Validate(contact).IsValid);
    }

    [Fact]
    public void ReturnAddressValidator_RequiresTheSameFieldsAsAContact_ButLeavesTheStateFree()
    {
        var address = new ReturnAddressViewModel();
        var validator = new ReturnAddressValidator();

        var empty = Errors(validator.Validate(address));
        (address.FirstName, address.LastName, address.Company, address.Street, address.Number) = (Long(101), Long(101), Long(101), Long(101), Long(11));
        (address.Box, address.CityName, address.State, address.PostalCode) = (Long(11), Long(101), Long(81), Long(31));
        // State is one past 80 too but isn't listed, so eight fields fail.
        var tooLong = Errors(validator.Validate(address));

        Assert.Equal(new[] { "CityName", "FirstName", "LastName", "Number", "PostalCode", "Street" }, empty.Keys.Order());
        Assert.Equal(L.recipient_address_empty_city, empty["CityName"]);
        Assert.Equal(new[] { "Box", "CityName", "Company", "FirstName", "LastName", "Number", "PostalCode", "Street" }, tooLong.Keys.Order());
        Assert.Equal(string.Format(L.recipient_address_max_char_reached, 30), tooLong["PostalCode"]);
    }

    [Fact]
    public void CardValidator_RequiresRecipientsAndAnEditedPhoto()
    {
        var card = NewCard();
        // No recipients and a photo without transforms fail on CardAddresses and Photo.Transforms.
        var incomplete = new Card { Photo = new Photo() };

        Assert.True(new CardValidator().Validate(card).IsValid);
        Assert.Equal(new[] { "CardAddresses", "Photo.Transforms" }, Errors(new CardValidator().Validate(incomplete)).Keys.Order());
    }

    [Fact]
    public void SignInRegisterAndCreditsTransferValidators_CheckEmailPasswordAndCgu()
    {
        var signIn = new SignInLocalizedModel();
        var register = new RegisterLocalizedModel();

        // An empty email and password both get the mandatory-fields message.
        Assert.Equal(new[] { signIn.ErrorMandatoryFields, signIn.ErrorMandatoryFields }, Errors(new LoginValidator(signIn).Validate(new User("", ""))).Values);
        // A user name that isn't an email is reported as wrong credentials on Email.
        Assert.Equal(signIn.ErrorWrongCredentials, Errors(new LoginValidator(signIn).Validate(new User("ann", "pw")))["Email"]);
        Assert.True(new LoginValidator(signIn).Validate(new User("ann@example.org", "pw")).IsValid);
        var registration = new RegisterViewModel { Email = "ann", Password = "pw" };
        // An email that isn't an address, an unconfirmed password and unaccepted terms give three
        // errors, in this order.
        Assert.Equal(new[] { register.ErrorEmailFields, register.ErrorPasswordFields, register.ErrorCguNotAccepted }, Errors(new RegisterValidator(register).Validate(registration)).Values);
        (registration.Email, registration.ConfirmPassword, registration.CguAcceptance) = ("ann@example.org", "pw", true);
        // Fixing all three makes the registration valid.
        Assert.True(new RegisterValidator(register).Validate(registration).IsValid);
        var transfer = new CreditsTransferLocalizedModel();
        Assert.Equal(transfer.InvalidEmailError, Errors(new CreditsTransferValidator(transfer).Validate(new CreditsTransferViewModel { Email = "ann" }))["Email"]);
    }

    [Fact]
    public async Task AddressValidation_ProposesTheServersAddress_AndRefusesAnUnknownPostalCode()
    {
        var configuration = new HttpSydatiaAddressValidationClientConfiguration(_server.Url + "/roa", true);
        configuration.HttpClient.DefaultRequestHeaders.Add("x-api-key", "key");
        var service = new AddressValidationService(new HttpSydatiaAddressValidationClient(configuration), Mapper(), new AddressValidationLocalizedModel());
        var contact = new CreateOrEditContactViewModel { FirstName = "Ann", Street = "Rue Neuve", Number = "", CityName = "LIÈGE", PostalCode = "4000" };

        // With the number missing, the service returns a proposal: the first section holds the
        // typed address, the second the server's.
        var proposal = await service.ValidateAsync(contact);
        contact.Number = "1";
        // A complete, recognized address returns null, as there is nothing to propose.
        var valid = await service.ValidateAsync(contact);
        contact.PostalCode = "1999";

        Assert.Equal(("Ann", "Liège"), (proposal.Sections[0].Items[0].FirstName, proposal.Sections[1].Items[0].City.Name));
        Assert.Null(valid);
        // The server doesn't know postal code 1999, and the service turns this into
        // AddressValidationAddressNotRecignizedException.
        await Assert.ThrowsAsync<AddressValidationAddressNotRecignizedException>(() => service.ValidateAsync(contact));
    }

    [Fact]
    public void MappingProfiles_AreValid()
    {
        // Fails if any profile leaves a destination member unmapped.
        Mapper().ConfigurationProvider.AssertConfigurationIsValid();
    }

    [Fact]
    public void ACardMapsToItsUploadBindingModels()
    {
        var card = NewCard();
        var mapper = Mapper();

        // Maps the card's address collection and takes its only item.
        var recipient = mapper.Map<ICollection<CardAddress>, ICollection<RecipientItemBindingModel>>(card.CardAddresses).Single();
        var font = mapper.Map<FontSettingsBindingModel>(card.FontSettings);

        Assert.Equal(("Ann", "Rue Haute", "1", "b"), (recipient.FirstName, recipient.Street, recipient.Number, recipient.Box));
        Assert.Equal(("LIEGE", "4000", "BE", "Belgium"), (recipient.City.Name, recipient.City.PostalCode, recipient.Country.CodeISO, recipient.Country.Name));
        // The integer color maps to the string "#FF0000" and the size 12 to a byte.
        Assert.Equal(("Lora", "#FF0000", (byte)12), (font.Name, font.Color, font.Size));
    }

    [Fact]
    public async Task UserProfileVerification_AsksForCguThenAProfileUpdateThenContinues()
    {
        var (client, email) = await SignedIn();
        var recorder = new Recorder();
        var settings = new UserInfosSettings();
        // Recorder takes the exception handler, the delegate, the app infos and the connectivity
        // roles, so every call they get lands in one list.
        var service = new UserProfileVerificationService(client, recorder, new DispatcherHelper(), settings, Mapper(), new SettingsLocalizedModel(), null, recorder, recorder, recorder) { Delegate = recorder };

        recorder.Online = false;
        // Offline, the check records nothing.
        await service.UserProfileVerificationAsync();
        recorder.Online = true;
        // Online, the fresh account hasn't accepted the terms, which records "accept cgu" and
        // caches the fetched user in settings.
        await service.UserProfileVerificationAsync();
        var cached = settings.CachedUserInfos;
        await service.AcceptCGUAsync();
        recorder.UserInfoVersion = 4;
        // With the app's version raised to 4, the account's profile counts as outdated, which
        // records "update profile".
        await service.UserProfileVerificationAsync();
        recorder.UserInfoVersion = 3;
        // Back at 3, the check records "continue".
        await service.UserProfileVerificationAsync();
        // Consulting passes the terms' address to the delegate.
        service.OnConsult();
        await new CookieStore().ClearAsync();
        // Without the cookie the server call fails, and the handler records NotLoggedInException.
        await service.UserProfileVerificationAsync();

        Assert.Equal(email, cached.Email);
        Assert.Equal(new[] { "accept cgu", "update profile", "continue", L.external_link_cgu, nameof(NotLoggedInException) }, recorder.Calls);
    }

    [Fact]
    public void ReactiveProperties_NotifyChanges_SoACommandsCanExecuteFollowsThem()
    {
        // EmailError starts set, so the test can see it cleared when Email changes.
        var registration = new RegisterViewModel { EmailError = "wrong" };
        var changed = new List<string>();
        registration.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
        var canExecute = new List<bool>();
        using var register = ReactiveCommand.Create(() => { }, registration.WhenAnyValue(vm => vm.CguAcceptance));
        // CanExecute gives its current value on subscribe, so the list holds false first, then
        // true once the terms are accepted.
        using var subscription = register.CanExecute.Subscribe(canExecute.Add);

        registration.CguAcceptance = true;
        registration.Email = "ann@example.org";

        Assert.Equal(new[] { false, true }, canExecute);
        Assert.Null(registration.EmailError);
        // Setting Email raises both Email and EmailError; the names are sorted because the raise
        // order isn't compared.
        Assert.Equal(new[] { "CguAcceptance", "Email", "EmailError" }, changed.Order());
    }

    [Fact]
    public async Task UploadService_SendsAStoredCardWithItsPhotoAndRecipients_ToTheServer()
    {
        var (client, _) = await SignedIn();
        var mapper = Mapper();
        // Uses the per-test file, and EnsureCreated builds the schema from the model.
        await using var context = new DataContext(new DbContextOptionsBuilder<DataContext>().UseSqlite($"Data Source={_db}").Options);
        context.Database.EnsureCreated();
        var unitOfWork = new UnitOfWork(context, NullLogger<UnitOfWork>.Instance);
        var folders = new CardFolderService();
        var cards = new CardService(new LangProviderService("en"), new PhotoService(unitOfWork, new PhotoRepository(context, mapper.ConfigurationProvider), mapper),
            new VideoService(unitOfWork, new VideoRepository(context, mapper.ConfigurationProvider), mapper), folders, client, unitOfWork, new CardRepository(context, mapper.ConfigurationProvider), mapper);
        var card = NewCard();
        // Inserting the card gives it the Id that names its folder below.
        await cards.InsertAsync(card, default);
        var jpeg = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2 };
        // These bytes are written as the card's final image, and the server must keep exactly
        // them.
        await File.WriteAllBytesAsync(await folders.GetFinalFilePathForCardAsync(card.Id, default), jpeg);
        var upload = new UploadService(client, new DeviceInfoProvider { PhoneId = "phone" }, folders, cards, mapper, new CardHttpResourceService(), new Recorder());

        string payUrl;
        try
        {
            payUrl = await upload.UploadCardAsync(card, default);
        }
        finally
        {
            // The card's folder is removed even when the upload throws.
            await folders.RemoveFolderForCardAsync(card.Id, default);
        }

        // The pay URL ends with the order id, so ".../42" reads order 42.
        var order = _server.State.Orders[int.Parse(payUrl.Split('/').Last())];
        Assert.Equal("phone", order.PhoneId);
        // The upload gave the photo a server id, under which the server kept its bytes.
        Assert.Equal(jpeg, _server.State.Photos[card.Photo.ServerId.Value].Bytes);
        var line = order.Lines.Single();
        // Street, number and box are joined as "Rue Haute, 1 b".
        Assert.Equal(("Ann", "Rue Haute, 1 b", "4000", "LIEGE", "BE"), (line["FirstName"], line["StreetAndNumber"], line["ZipCode"], line["City"], line["CountryCodeISO"]));
        Assert.Equal(("Hello", $"{card.Photo.ServerId}", "#FF0000"), (line["Message"], line["PhotoId"], line["MessageFont.Color"]));
        // The stored card now records when its photo was uploaded.
        Assert.NotNull((await cards.SingleOrDefaultAsync(card.Id)).Photo.UpdloadedDate);
    }
}
