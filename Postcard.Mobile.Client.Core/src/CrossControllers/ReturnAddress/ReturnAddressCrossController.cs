/*
 * Loads, validates and saves the user's return address. GetUserInfosAsync fills the view model
 * from the cached user infos, or from the account API when none are cached, and resolves the
 * country with a fallback to the culture's default country. OnValidateClick runs
 * SaveReturnAddresAsync, which validates with a validator supplied by the platform delegate. On
 * failure it writes field errors back to the view model; on success it sends the address to the
 * server, refreshes the cache and stores the address locally. Each handled outcome ends with
 * IsLoading cleared and a success or error callback posted to the UI thread.
 */
using System;
using System.Threading.Tasks;
using AutoMapper;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.City;
using Postcard.Mobile.Client.Core.ViewModels.Country;
using Postcard.Mobile.Client.Core.ViewModels.ReturnAddress;

namespace Postcard.Mobile.Client.Core.CrossControllers.ReturnAddress
{
    public class ReturnAddressCrossController : BaseCrossController<ReturnAddressViewModel>, IReturnAddressViewModelDelegate
    {
        /// <summary>
        /// Weakly held so the controller does not keep the platform delegate alive; Delegate
        /// returns null once the target is collected or if it was never set.
        /// </summary>
        private WeakReference<IReturnAddressCrossControllerDelegate> _weakDelegate;

        #region properties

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

        public IReturnAddressCrossControllerDelegate Delegate
        {
            get {
                IReturnAddressCrossControllerDelegate strongDelegate = null;

                _weakDelegate?.TryGetTarget(out strongDelegate);

                return strongDelegate;
            }
            set => _weakDelegate = new WeakReference<IReturnAddressCrossControllerDelegate>(value);
        }

        public override ReturnAddressViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                // Same-instance assignment is a no-op; a new view model first detaches the old one
                // so it stops calling back here.
                if (base.ViewModel == value) {
                    return;
                }

                if (base.ViewModel != null) {
                    base.ViewModel.Delegate = null;
                }

                // A null value stops after detaching and does not change the base property.
                if(value == null) {
                    return;
                }

                base.ViewModel = value;
                base.ViewModel.Delegate = this;
            }
        }

        #endregion
        #region constructor

        public ReturnAddressCrossController(IMapper mapper, IReturnAddressService returnAddressService, IDispatcherHelper dispatcherHelper, 
            IPostcardClient client, IUserInfosSettings userInfosSettings, IPostcardAnalyticsEventService mPAnalyticsEventService, ICultureInfosService cultureInfosService,
            ICountryService countryService, IAppInfosService appInfosService, ICrashTrackerService crashes)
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

        #endregion
        #region methods

        /// <summary>
        /// Cached user infos are used when present, so the API is called only when nothing is
        /// cached. The result is written back to the cache at the end, but only when it has a
        /// return address, because the method returns null earlier otherwise.
        /// </summary>
        public async Task<UserInfos> GetUserInfosAsync()
        {
            try {
                UserInfos userInfo = UserInfosSettings.CachedUserInfos;

                if (userInfo == null) {
                    UserInfosBindingModel userInfosBindingModel = 
                        await Client.Account.UserInfosAsync(AppInfosService.UserInfoVersion);

                    userInfo = Mapper.Map<UserInfosBindingModel, UserInfos>(userInfosBindingModel);
                }

                // With no return address the view model is left untouched, and null tells the
                // caller there is nothing to show.
                if(userInfo.ReturnAddress == null) {
                    return null;
                }

                string defaultCountryIsoCode = CultureInfosService.DefaultCountryISOCode;

                string countryCode = userInfo.ReturnAddress.CountryCode;

                CountryItemViewModel country = await GetCountryOrDefaultAsync(countryCode, defaultCountryIsoCode);

                // These assignments run on the caller's thread, not through the dispatcher.
                ViewModel.FirstName = userInfo.ReturnAddress.FirstName;
                ViewModel.LastName = userInfo.ReturnAddress.LastName;
                ViewModel.Street = userInfo.ReturnAddress.Street;
                ViewModel.BuildingName = userInfo.ReturnAddress.BuildingName;
                // The phone number comes from the user infos themselves, not from the return
                // address.
                ViewModel.PhoneNumber = userInfo.PhoneNumber;
                ViewModel.Number = userInfo.ReturnAddress.Number;
                ViewModel.Box = userInfo.ReturnAddress.Box;
                ViewModel.Company = userInfo.ReturnAddress.Company;
                ViewModel.State = userInfo.ReturnAddress.State;
                ViewModel.Country = country;
                // City and postal code are stored flat on the address and wrapped into one city
                // item here.
                ViewModel.City = new CityItemViewModel { Name = userInfo.ReturnAddress.City, PostalCode = userInfo.ReturnAddress.PostalCode };

                UserInfosSettings.CachedUserInfos = userInfo;

                return userInfo;
            }
            catch (RequestFailedException requestFailed) {
                // A failed request reports a validation error to the delegate on the UI thread,
                // logs the exception and returns null.
                DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnValidateError);
                Crashes.TrackError(requestFailed);
                return null;
            }
        }

        /// <summary>
        /// Resolves a country item. The given code, or the default when the given code is null, is
        /// upper-cased and looked up; if that finds nothing, the default code is looked up instead.
        /// For example, code "fr" is looked up as "FR", and a code with no match falls back to the
        /// default. A null code together with a null default throws.
        /// </summary>
        private async Task<CountryItemViewModel> GetCountryOrDefaultAsync(string countryCode, string defaultCountryIsoCode)
        {
            string isoCode = countryCode ?? defaultCountryIsoCode;

            if (isoCode == null) {
                throw new NullReferenceException("countryIsoCode must not be null");
            }

            CountryItemViewModel country = await CountryService.
                FirstOrDefaultByCountryCodeAsync<CountryItemViewModel>(isoCode.ToUpper());

            // This second lookup covers a stored code that the country table does not contain; the
            // result can still be null if the default is not found either.
            if(country == null) country = await CountryService.
                FirstOrDefaultByCountryCodeAsync<CountryItemViewModel>(defaultCountryIsoCode.ToUpper());

            return country;
        }

        private async Task SaveReturnAddresAsync()
        {
            // IsLoading is set here and cleared on the UI thread on each handled path below.
            ViewModel.IsLoading = true;

            // Messages from the previous attempt are cleared before validating, so fields fixed
            // since then lose their errors.
            ViewModel.FirstNameError = null;
            ViewModel.LastNameError = null;
            ViewModel.StreetError = null;
            ViewModel.NumberError = null;
            ViewModel.CityError = null;
            ViewModel.PhoneNumberError = null;
            ViewModel.BuildingNameError = null;
            ViewModel.BoxError = null;
            ViewModel.PostalCodeError = null;

            // The validator comes from the platform delegate, so a Delegate must be set before
            // OnValidateClick.
            var result = await Delegate.GetReturnAddressValidator().ValidateAsync(ViewModel);

            if (result.IsValid)
            {
                // When IsEditing is set, a valid form skips every server call and the local save
                // and only reports success.
                if (ViewModel.IsEditing)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        ViewModel.IsLoading = false;
                        Delegate.OnValidateSuccess();
                        PostcardAnalyticsEventService.LogReturnAddress();
                    });
                    return;
                }

                UserInfosBindingModel userInfosResult;
                try
                {
                    // The current user infos are fetched first so the update can carry
                    // OptinMarketing over unchanged.
                    userInfosResult = await Client.Account.UserInfosAsync(AppInfosService.UserInfoVersion);
                }
                catch (RequestFailedException requestFailed)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        ViewModel.IsLoading = false;
                        Delegate.OnValidateError();
                    });
                    Crashes.TrackError(requestFailed);
                    return;
                }

                // Address fields come from the form; the city is sent from CityName and the
                // country as its ISO code and name.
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
                        CodeISO = ViewModel.Country.CountryCode,
                        Name = ViewModel.Country.Name
                    }
                };


                // Name and birthday come from ViewModel.User, the phone from the form and the
                // opt-in from the server copy fetched above.
                UserInfosUpdateBindingModel userInfosUpdateBindingModel = new UserInfosUpdateBindingModel
                {
                    FirstName = ViewModel.User.Firstname,
                    LastName = ViewModel.User.Lastname,
                    Birthday = ViewModel.User.Birthday,
                    PhoneNumber = ViewModel.PhoneNumber,
                    ReturnAddress = returnAddressBindingModel,
                    OptinMarketing = userInfosResult.OptinMarketing
                };

                try
                {
                    // The server's response, not the submitted data, is mapped and cached as the
                    // new user infos.
                    UserInfosBindingModel userInfosBindingModel = await Client.Account.UpdateUserInfosAsync(AppInfosService.UserInfoVersion, userInfosUpdateBindingModel);
                    UserInfos updatedUserInfos = Mapper.Map<UserInfosBindingModel, UserInfos>(userInfosBindingModel);
                    UserInfosSettings.CachedUserInfos = updatedUserInfos;
                }
                catch (RequestFailedException requestFailed)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        ViewModel.IsLoading = false;
                        Delegate.OnValidateError();
                    });
                    Crashes.TrackError(requestFailed);
                    return;
                }

                // Stored locally only after the server accepted the update, so a failed request
                // leaves the local copy as it was.
                ReturnAddressService.AddOrUpdate(ViewModel);
                DispatcherHelper.CheckBeginInvokeOnUI(() => {
                    ViewModel.IsLoading = false;
                    Delegate.OnValidateSuccess();
                    PostcardAnalyticsEventService.LogReturnAddress();
                });
            }
            else
            {
                // Each error is routed by property name to its field, and CityName errors go to
                // CityError. Names matched by none of the checks are dropped, and a property with
                // several errors keeps the last message.
                foreach (var error in result.Errors)
                {
                    string property = error.PropertyName;
                    string errorMessage = error.ErrorMessage;

                    if (property.Equals(nameof(ReturnAddressViewModel.FirstName)))
                    {
                        ViewModel.FirstNameError = errorMessage;
                    }
                    if (property.Equals(nameof(ReturnAddressViewModel.LastName)))
                    {
                        ViewModel.LastNameError = errorMessage;
                    }
                    if (property.Equals(nameof(ReturnAddressViewModel.CityName)))
                    {
                        ViewModel.CityError = errorMessage;
                    }
                    if (property.Equals(nameof(ReturnAddressViewModel.Number)))
                    {
                        ViewModel.NumberError = errorMessage;
                    }
                    if (property.Equals(nameof(ReturnAddressViewModel.Street)))
                    {
                        ViewModel.StreetError = errorMessage;
                    }
                    if (property.Equals(nameof(ReturnAddressViewModel.BuildingName)))
                    {
                        ViewModel.BuildingNameError = errorMessage;
                    }
                    if (property.Equals(nameof(ReturnAddressViewModel.PhoneNumber)))
                    {
                        ViewModel.PhoneNumberError = errorMessage;
                    }
                    if (property.Equals(nameof(ReturnAddressViewModel.PostalCode)))
                    {
                        ViewModel.PostalCodeError = errorMessage;
                    }
                    if (property.Equals(nameof(ReturnAddressViewModel.Box)))
                    {
                        ViewModel.BoxError = errorMessage;
                    }
                }
                DispatcherHelper.CheckBeginInvokeOnUI(() => {
                    ViewModel.IsLoading = false;
                    Delegate.OnValidateError();
                });
            }
        }

        /// <summary>
        /// Returns the save task so the caller can await the whole validation and save.
        /// </summary>
        public Task OnValidateClick()
        {
            return SaveReturnAddresAsync();
        }

        public void MaxCharExtraFieldReached()
        {
            // Null-conditional, so the notice is dropped when no delegate is alive.
            Delegate?.OnMaxCharExtraFieldReached();
        }
        #endregion
    }
}
