/*
 * Fills the return-address form from the user's account data and saves the form back to the
 * account API. Loading prefers the cached user infos, otherwise fetches them from the client and
 * maps them with AutoMapper. It then copies the address fields into the view model, resolves the
 * country with a fallback to the culture's default, and caches the result. Validating resets every
 * field error and runs the delegate's validator. Failures are either mapped onto per-field error
 * properties or, for a new address, sent to the API as an update that is cached and stored
 * locally. Request failures go to the delegate's OnValidateError and the crash tracker, and
 * UI-facing completion is posted through the dispatcher helper.
 */
using System;
using System.Threading.Tasks;

using AutoMapper;

using FluentValidation.Results;

using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.ReturnAddress;

public class ReturnAddressCrossController : BaseCrossController<ReturnAddressViewModel>, IReturnAddressViewModelDelegate
{
    /// <summary>
    /// Stays null until Delegate is first assigned; the getter tolerates that.
    /// </summary>
    private WeakReference<IReturnAddressCrossControllerDelegate>? _weakDelegate;

    public ReturnAddressCrossController(IMapper mapper, IReturnAddressService returnAddressService, IDispatcherHelper dispatcherHelper,
        IPostcardClient client, IUserInfosSettings userInfosSettings,
        IPostcardAnalyticsEventService mPAnalyticsEventService,
        ICultureInfosService cultureInfosService,
        ICountryService countryService,
        IAppInfosService appInfosService,
        ICrashTrackerService crashes)
    {
        Mapper = mapper;
        ReturnAddressService = returnAddressService;
        DispatcherHelper = dispatcherHelper;
        Client = client;
        UserInfosSettings = userInfosSettings;
        PostcardAnalyticsEventService = mPAnalyticsEventService;
        CultureInfosService = cultureInfosService;
        CountryService = countryService;
        AppInfosService = appInfosService;
        Crashes = crashes;
    }

    private IMapper Mapper { get; }
    private IReturnAddressService ReturnAddressService { get; }
    private IDispatcherHelper DispatcherHelper { get; }
    private IPostcardClient Client { get; }
    private IUserInfosSettings UserInfosSettings { get; }
    private ICultureInfosService CultureInfosService { get; }
    private ICountryService CountryService { get; }
    private IAppInfosService AppInfosService { get; }
    private ICrashTrackerService Crashes { get; }

    public IPostcardAnalyticsEventService PostcardAnalyticsEventService { get; }

    /// <summary>
    /// Yields null when unset or collected; the setter wraps whatever is passed, so assigning null
    /// also makes the getter return null.
    /// </summary>
    public IReturnAddressCrossControllerDelegate? Delegate
    {
        get
        {
            IReturnAddressCrossControllerDelegate? @delegate = null;
            _weakDelegate?.TryGetTarget(out @delegate);
            return @delegate;
        }

        set => _weakDelegate = new WeakReference<IReturnAddressCrossControllerDelegate>(value!);
    }

    public override ReturnAddressViewModel? ViewModel
    {
        get => base.ViewModel;

        // The old view model's Delegate is cleared first, and base.ViewModel is updated even for
        // null. Only a non-null view model is given this controller as its Delegate.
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

            base.ViewModel = value;

            if (value == null)
            {
                return;
            }

            value.Delegate = this;
        }
    }

    /// <summary>
    /// Returns null when the user has no return address or the request fails, and the mapped user
    /// infos otherwise. ViewModel must be set before this runs, since its fields are written
    /// directly.
    /// </summary>
    public async Task<UserInfos?> GetUserInfosAsync()
    {
        try
        {
            UserInfos? userInfo = UserInfosSettings.CachedUserInfos;

            if (userInfo == null)
            {
                // Reached only on a cache miss; the app's user-info version is sent with the
                // request.
                UserInfosBindingModel userInfosBindingModel = await Client.Account.UserInfosAsync(AppInfosService.UserInfoVersion);
                userInfo = Mapper.Map<UserInfosBindingModel, UserInfos>(userInfosBindingModel);
            }

            // Leaves the view model untouched. User infos just fetched from the API are not cached
            // on this path, because caching happens only further down.
            if (userInfo.ReturnAddress == null)
            {
                return null;
            }

            string defaultCountryIsoCode = CultureInfosService.DefaultCountryISOCode;
            string? countryCode = userInfo.ReturnAddress.CountryCode;
            // Resolves the stored country code, falling back to the culture default when it is
            // missing or unknown; the result can still be null.
            CountryItemViewModel? countryItemViewModel = await GetCountryOrDefaultAsync(countryCode, defaultCountryIsoCode);

            ViewModel!.FirstName = userInfo.ReturnAddress.FirstName;
            ViewModel.LastName = userInfo.ReturnAddress.LastName;
            ViewModel.Street = userInfo.ReturnAddress.Street;
            ViewModel.BuildingName = userInfo.ReturnAddress.BuildingName;
            ViewModel.PhoneNumber = userInfo.PhoneNumber;
            ViewModel.Number = userInfo.ReturnAddress.Number;
            ViewModel.Box = userInfo.ReturnAddress.Box;
            ViewModel.Company = userInfo.ReturnAddress.Company;
            ViewModel.State = userInfo.ReturnAddress.State;
            ViewModel.Country = countryItemViewModel;
            // The city view model is rebuilt from the stored city name and postal code.
            ViewModel.City = new ViewModels.City.CityItemViewModel { Name = userInfo.ReturnAddress.City, PostalCode = userInfo.ReturnAddress.PostalCode };
            // Cached only after the form has been filled, so a later call can skip the request.
            UserInfosSettings.CachedUserInfos = userInfo;

            return userInfo;
        }
        catch (RequestFailedException ex)
        {
            // Only RequestFailedException is handled; mapping or country-lookup errors propagate
            // to the caller.
            DispatcherHelper.CheckBeginInvokeOnUI(Delegate!.OnValidateError);
            Crashes.TrackError(ex);
            return null;
        }
    }

    /// <summary>
    /// Picks countryCode when present, otherwise the default, and upper-cases it before lookup. For
    /// example, "be" is looked up as "BE". If that lookup finds nothing, the default code is tried.
    /// It throws when both codes are null.
    /// </summary>
    private async Task<CountryItemViewModel?> GetCountryOrDefaultAsync(string? countryCode, string defaultCountryIsoCode)
    {
        string? countryIsoCode = countryCode ?? defaultCountryIsoCode;

        if (countryIsoCode == null)
        {
            throw new NullReferenceException("countryIsoCode must not be null");
        }

        CountryItemViewModel? country = await CountryService.FirstOrDefaultByCountryCodeAsync<CountryItemViewModel>(countryIsoCode.ToUpper());

        if (country == null)
        {
            country = await CountryService.FirstOrDefaultByCountryCodeAsync<CountryItemViewModel>(defaultCountryIsoCode.ToUpper());
        }

        return country;
    }

    /// <summary>
    /// IsLoading is raised first and every per-field error is cleared, so messages from a previous
    /// attempt do not linger after this validation.
    /// </summary>
    private async Task SaveReturnAddresAsync()
    {
        ViewModel!.IsLoading = true;
        ViewModel.FirstNameError = null;
        ViewModel.LastNameError = null;
        ViewModel.StreetError = null;
        ViewModel.NumberError = null;
        ViewModel.CityError = null;
        ViewModel.PhoneNumberError = null;
        ViewModel.BuildingNameError = null;
        ViewModel.BoxError = null;
        ViewModel.PostalCodeError = null;

        // The validator comes from the delegate, so Delegate must be set; it validates the whole
        // view model.
        var result = await Delegate!.GetReturnAddressValidator().ValidateAsync(ViewModel!);
        if (result.IsValid)
        {
            // No need to save
            if (ViewModel.IsEditing)
            {
                // Success and the analytics event are both posted to the UI thread together with
                // resetting IsLoading.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ViewModel.IsLoading = false;
                    Delegate!.OnValidateSuccess();
                    PostcardAnalyticsEventService.LogReturnAddress();
                });
                return;
            }

            UserInfosBindingModel userInfosBindingModel;
            try
            {
                // The current user infos are fetched only to copy their OptinMarketing value into
                // the update below.
                userInfosBindingModel = await Client.Account.UserInfosAsync(AppInfosService.UserInfoVersion);
            }
            catch (RequestFailedException ex)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ViewModel.IsLoading = false;
                    Delegate!.OnValidateError();
                });
                Crashes.TrackError(ex);
                return;
            }
            // City comes from CityName and the country from the selected Country, which must be
            // non-null here.
            ReturnAddressBindingModel returnAddressBindingModel = new ReturnAddressBindingModel
            {
                FirstName = ViewModel.FirstName,
                LastName = ViewModel.LastName,
                Company = ViewModel.Company,
                Street = ViewModel.Street,
                BuildingName = ViewModel.BuildingName,
                State = ViewModel.State,
                Number = ViewModel.Number,
                Box = ViewModel.Box,
                PostalCode = ViewModel.PostalCode,
                City = ViewModel.CityName,
                Country = new CountryBindingModel
                {
                    CodeISO = ViewModel.Country!.CountryCode,
                    Name = ViewModel.Country.Name
                }
            };
            // Name and birthday come from ViewModel.User, which must be set; the phone number
            // comes from the form.
            UserInfosUpdateBindingModel userInfosUpdateBindingModel = new UserInfosUpdateBindingModel
            {
                FirstName = ViewModel.User!.Firstname,
                LastName = ViewModel.User.Lastname,
                Birthday = ViewModel.User.Birthday,
                PhoneNumber = ViewModel.PhoneNumber,
                ReturnAddress = returnAddressBindingModel,
                OptinMarketing = userInfosBindingModel.OptinMarketing
            };

            try
            {
                UserInfosBindingModel updatedUserInfosBindingModel = await Client.Account.UpdateUserInfosAsync(AppInfosService.UserInfoVersion, userInfosUpdateBindingModel);
                UserInfos updatedUserInfos = Mapper.Map<UserInfosBindingModel, UserInfos>(updatedUserInfosBindingModel);
                // The server's response replaces the cached user infos, so the next
                // GetUserInfosAsync reads the updated address from the cache.
                UserInfosSettings.CachedUserInfos = updatedUserInfos;
            }
            catch (RequestFailedException ex)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ViewModel.IsLoading = false;
                    Delegate!.OnValidateError();
                });
                Crashes.TrackError(ex);
                return;
            }

            // The local copy is stored only after the server update succeeded; a request failure
            // returns before reaching this line.
            ReturnAddressService.AddOrUpdate(ViewModel);

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                ViewModel.IsLoading = false;
                Delegate!.OnValidateSuccess();
                PostcardAnalyticsEventService.LogReturnAddress();
            });
        }
        else
        {
            // Each failure is matched by property name; names not listed are ignored, and CityName
            // maps onto CityError. If one property has several failures, the last message wins.
            foreach (ValidationFailure error in result.Errors)
            {
                string prop = error.PropertyName;
                string errorMessage = error.ErrorMessage;
                if (prop.Equals("FirstName")) ViewModel.FirstNameError = errorMessage;
                if (prop.Equals("LastName")) ViewModel.LastNameError = errorMessage;
                if (prop.Equals("CityName")) ViewModel.CityError = errorMessage;
                if (prop.Equals("Number")) ViewModel.NumberError = errorMessage;
                if (prop.Equals("Street")) ViewModel.StreetError = errorMessage;
                if (prop.Equals("BuildingName")) ViewModel.BuildingNameError = errorMessage;
                if (prop.Equals("PhoneNumber")) ViewModel.PhoneNumberError = errorMessage;
                if (prop.Equals("PostalCode")) ViewModel.PostalCodeError = errorMessage;
                if (prop.Equals("Box")) ViewModel.BoxError = errorMessage;
            }

            // Clears the loading state and reports failure on the UI thread after the error fields
            // are set.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                ViewModel.IsLoading = false;
                Delegate!.OnValidateError();
            });
        }
    }

    public Task OnValidateClick() => SaveReturnAddresAsync();

    /// <summary>
    /// Null-conditional, so nothing happens when no delegate is attached.
    /// </summary>
    public void MaxCharExtraFieldReached()
    {
        Delegate?.OnMaxCharExtraFieldReached();
    }
}
