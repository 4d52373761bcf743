/*
 * Drives a create-or-edit contact form. It fills the view model from a stored contact or from
 * another view model. On save it validates the form, may check the address online, then inserts or
 * updates the contact, synchronizes contacts and schedules a birthday notification. The view model
 * calls back through ICreateContactViewModelDelegate, and results go to a weakly held delegate,
 * which also supplies the validator. ViewModel must be set before FetchRecipientAsync,
 * LoadWithViewModelAsync or a save, since each reads it without a null check. Most view model
 * writes go through DispatcherHelper.CheckBeginInvokeOnUI.
 */
using AutoMapper;
using FluentValidation.Results;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.AddressValidation;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;
using Postcard.Mobile.Data.Entities;
using Constants = Postcard.Mobile.Client.Sydatia.Core.Constants;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Contact;

public class CreateContactCrossController: BaseCrossController<CreateOrEditContactViewModel>, ICreateContactViewModelDelegate
{
    /// <summary>
    /// Held weakly so this controller does not keep its delegate alive; once the target is
    /// collected, Delegate yields null.
    /// </summary>
    private WeakReference<ICreateContactCrossControllerDelegate> _weakDelegate;
    
    public CreateContactCrossController(
        IContactService contactService, 
        ICityService cityService, 
        ICountryService countryService, 
        IMapper mapper,
        IDispatcherHelper dispatcherHelper,
        IAddressValidationService addressValidationService,
        IConnectivityService connectivityService,
        ICultureInfosService cultureInfosService,
        IContactSynchronizerService contactSynchronizerService,
        ICrashTrackerService crashes,
        IBirthdayNotificationManager birthdayNotificationManager)
    {
        // Every dependency is required, so a null one fails at construction with
        // ArgumentNullException rather than later during a load or save.
        ArgumentNullException.ThrowIfNull(contactService);
        ArgumentNullException.ThrowIfNull(cityService);
        ArgumentNullException.ThrowIfNull(countryService);
        ArgumentNullException.ThrowIfNull(mapper);
        ArgumentNullException.ThrowIfNull(dispatcherHelper);
        ArgumentNullException.ThrowIfNull(addressValidationService);
        ArgumentNullException.ThrowIfNull(connectivityService);
        ArgumentNullException.ThrowIfNull(cultureInfosService);
        ArgumentNullException.ThrowIfNull(contactSynchronizerService);
        ArgumentNullException.ThrowIfNull(crashes);
        ArgumentNullException.ThrowIfNull(birthdayNotificationManager);

        ContactService = contactService;
        CityService = cityService;
        CountryService = countryService;
        Mapper = mapper;
        DispatcherHelper = dispatcherHelper;
        AddressValidationService = addressValidationService;
        ConnectivityService = connectivityService;
        CultureInfosService = cultureInfosService;
        ContactSynchronizerService = contactSynchronizerService;
        Crashes = crashes;
        BirthdayNotificationManager = birthdayNotificationManager;
    }

    public ICreateContactCrossControllerDelegate Delegate
    {
        // The getter is private, so outside code can only assign the delegate; it is read only
        // from inside this class.
        private get
        {
            ICreateContactCrossControllerDelegate targetedDelegate = null;
            _weakDelegate?.TryGetTarget(out targetedDelegate);
            return targetedDelegate;
        }
        set => _weakDelegate = new WeakReference<ICreateContactCrossControllerDelegate>(value); 
    }

    public override CreateOrEditContactViewModel ViewModel
    {
        get => base.ViewModel;
        // Moves the view model's delegate registration: the old model is detached first, then the
        // new one points back to this controller. Unlike the alert controller, null also clears
        // the stored model.
        set
        {
            if (this.ViewModel == value)
            {
                return;
            }

            if (this.ViewModel != null)
            {
                this.ViewModel.Delegate = null;
            }

            if (value == null)
            {
                base.ViewModel = null;
                return;
            }

            base.ViewModel = value;
            base.ViewModel.Delegate = this;
        }
    }

    private IContactService ContactService { get; }
    private ICityService    CityService    { get; }
    private ICountryService CountryService { get; }

    private IMapper Mapper { get; }
    
    private IAddressValidationService AddressValidationService { get; }
    
    private IConnectivityService ConnectivityService { get; }

    private IDispatcherHelper DispatcherHelper { get; }
    
    private ICultureInfosService CultureInfosService { get; }
    
    private IContactSynchronizerService ContactSynchronizerService { get; }
    
    private ICrashTrackerService Crashes { get; }
    
    private IBirthdayNotificationManager BirthdayNotificationManager { get; }

    public async Task FetchRecipientAsync()
    {
        // A null, empty or whitespace Id means a new contact: nothing is loaded, and only a
        // default country is applied.
        if (string.IsNullOrWhiteSpace(ViewModel.Id))
        {
            await SetDefaultCountryIfNecessaryAsync();
            return;
        }

        var contact = await ContactService.GetAsync(ViewModel.Id);
        await SetRecipientAsync(contact);
    }

    /// <summary>
    /// Copies another view model's fields onto the current ViewModel, resolving its country and
    /// city to known items. These writes are not dispatched to the UI thread, unlike those in
    /// SetRecipientAsync.
    /// </summary>
    public async Task LoadWithViewModelAsync(CreateOrEditContactViewModel vm)
    {
        if (vm == null) return;

        var defaultCountryIsoCode = CultureInfosService.DefaultCountryISOCode;
        var countryIsoCode = vm.Country?.CountryCode;
        // Falls back to the culture's default country when vm has no country or its code matches
        // nothing.
        var country = await GetCountryOrDefaultAsync(countryIsoCode, defaultCountryIsoCode);

        ViewModel.Country = country;

        ViewModel.FirstName = vm.FirstName;
        ViewModel.LastName = vm.LastName;
        ViewModel.Company = vm.Company;
        ViewModel.Street = vm.Street;
        ViewModel.BuildingName = vm.BuildingName;
        ViewModel.PhoneNumber = vm.PhoneNumber;
        ViewModel.Number = vm.Number;
        ViewModel.Box = vm.Box;
        ViewModel.State = vm.State;
        ViewModel.BirthDate = vm.BirthDate;

        // When no known city matches the postal code and name pair, the typed values are kept in a
        // new item without an Id.
        var city = CityService.FindWithPostalCodeAndCityName(vm.PostalCode, vm.CityName);

        if (city == null)
        {
            city = new CityItemViewModel
            {
                Name = vm.CityName,
                PostalCode = vm.PostalCode
            };
        }

        ViewModel.City = city;
    }

    /// <summary>
    /// Order matters. Errors are cleared first, then the form is validated. A valid form has its
    /// country and city resolved, may get online address validation, and is then inserted or
    /// updated. skipAddressValidation is true only through
    /// OnSaveSkippingAddressValidationClickAsync.
    /// </summary>
    private async Task SaveAsync(bool skipAddressValidation = false)
    {
        CleanErrors();

        // The validator comes from Delegate, which is dereferenced without a null check, so a live
        // delegate is required before saving.
        ValidationResult result =  await this.Delegate.GetValidator().ValidateAsync(ViewModel);
        var validation = result;

        if (validation.IsValid)
        {
            // The country entity is loaded by the selected item's Id and then attached both to any
            // newly created city and to the contact.
            var country = await CountryService.SingleOrDefaultAsync(ViewModel.Country.Id);
            City city = null;

            if (ViewModel.City != null)
            {
                // Maps the chosen city item back to a stored City entity: first a lookup by postal
                // code and name, then a load by that item's Id.
                var item = CityService.FindWithPostalCodeAndCityName(ViewModel.City.PostalCode, ViewModel.City.Name);

                if (item != null)
                {
                    city = await CityService.FirstOrDefaultAsync(item.Id);
                }
            }

            // With no stored match, a new City is built from ViewModel.CityName and
            // ViewModel.PostalCode, with the name upper-cased; for example "paris" is stored as
            // "PARIS".
            if (city == null)
            {
                city = new City
                {
                    Name = ViewModel.CityName.ToUpper(),
                    PostalCode = ViewModel.PostalCode,
                    Country = country
                };
            }
            
            AddressValidationResultViewModel validatedAddress = null;

            // Online validation runs only when connected, when the selected country is the default
            // one, and when the caller has not asked to skip it.
            if (ConnectivityService.CheckConnectivity() && ViewModel.IsDefaultCountry && !skipAddressValidation)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() => { ViewModel.IsValidationAddressLoading = true; });

                try
                {
                    // The five-second token is passed both to the service and to WaitAsync, so the
                    // await ends at the deadline even if the service ignores the token; a timeout
                    // is then reported like an unrecognized address.
                    var timeout = TimeSpan.FromSeconds(5);
                    using var cts = new CancellationTokenSource(timeout);
                    validatedAddress = await AddressValidationService.ValidateAsync(ViewModel, cts.Token).WaitAsync(cts.Token);
                }
                catch (TaskCanceledException e)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        this.Delegate.OnValidationAddressNotRecognized(e.Message);
                    });
                    return;
                }
                catch (AddressValidationAddressNotRecignizedException e)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        this.Delegate.OnValidationAddressNotRecognized(e.Message);
                    });
                    return;
                }
                catch (Exception e)
                {
                    Crashes.TrackError(e);
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        this.Delegate.OnValidationAddressNotRecognized(e.Message);
                    });
                    return;
                }
                finally
                {
                    // Clears the loading flag on every path, including the early returns in the
                    // catch blocks above.
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { ViewModel.IsValidationAddressLoading = false; });
                }
            }

            // A non-null result is a suggested address. It goes to the delegate and the save stops
            // here, so the contact can be saved later with skipAddressValidation set to true.
            if (validatedAddress != null)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() => { this.Delegate.OnNeedValidateAddress(validatedAddress); });
                return;
            }

            // A new contact gets a fresh GUID string as its Id. After the local insert, contacts
            // are synchronized, and only then is the birthday scheduled and the delegate told the
            // new Id.
            if (string.IsNullOrWhiteSpace(ViewModel.Id))
            {
                var contact = new global::Postcard.Mobile.Data.Entities.Contact
                {
                    Id = Guid.NewGuid().ToString(),
                    FirstName = ViewModel.FirstName,
                    LastName = ViewModel.LastName,
                    Street = ViewModel.Street,
                    Number = ViewModel.Number,
                    Company = ViewModel.Company,
                    PostalCode = ViewModel.PostalCode,
                    Box = ViewModel.Box,
                    Birthday = ViewModel.BirthDate,
                    Country = country,
                    City = city,
                    State = ViewModel.State
                };
                await ContactService.AddAsync(contact);
                await ContactSynchronizerService.SyncAllAsync();
                ScheduleBirthdateIfNeeded(contact);
                DispatcherHelper.CheckBeginInvokeOnUI(() => { this.Delegate.OnNewContactInserted(contact.Id); });
            }
            else
            {
                // Editing reloads the stored entity by Id and overwrites its fields, so entity
                // data not copied here is kept.
                var contact = await ContactService.GetAsync(ViewModel.Id);
                contact.FirstName = ViewModel.FirstName;
                contact.LastName = ViewModel.LastName;
                contact.Street = ViewModel.Street;
                contact.Number = ViewModel.Number;
                contact.Company = ViewModel.Company;
                contact.PostalCode = ViewModel.PostalCode;
                contact.Box = ViewModel.Box;
                contact.Birthday = ViewModel.BirthDate;
                contact.Country = country;
                contact.City = city;
                contact.State = ViewModel.State;
                await ContactService.UpdateAsync(contact);
                await ContactSynchronizerService.SyncAllAsync();
                ScheduleBirthdateIfNeeded(contact);
                DispatcherHelper.CheckBeginInvokeOnUI(() => { this.Delegate.OnUpdateContact(contact.Id); });
            }
        }
        else
        {
            // On failure, each error is routed by its PropertyName to the matching error property
            // in a single UI dispatch. CountryName maps to CountryError and CityName to CityError.
            // Any other property name is ignored, and a later error for the same property
            // overwrites an earlier one.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                foreach (var failure in validation.Errors)
                {
                    var propertyName = failure.PropertyName;
                    var notificationText = failure.ErrorMessage;

                    if (propertyName.Equals("FirstName"))
                    {
                        ViewModel.FirstNameError = notificationText;
                    }

                    if (propertyName.Equals("LastName"))
                    {
                        ViewModel.LastNameError = notificationText;
                    }

                    if (propertyName.Equals("Street"))
                    {
                        ViewModel.StreetError = notificationText;
                    }

                    if (propertyName.Equals("PhoneNumber"))
                    {
                        ViewModel.PhoneNumberError = notificationText;
                    }

                    if (propertyName.Equals("BuildingName"))
                    {
                        ViewModel.BuildingNameError = notificationText;
                    }

                    if (propertyName.Equals("Box"))
                    {
                        ViewModel.BoxError = notificationText;
                    }

                    if (propertyName.Equals("Number"))
                    {
                        ViewModel.NumberError = notificationText;
                    }

                    if (propertyName.Equals("CountryName"))
                    {
                        ViewModel.CountryError = notificationText;
                    }

                    if (propertyName.Equals("CityName"))
                    {
                        ViewModel.CityError = notificationText;
                    }

                    if (propertyName.Equals("PostalCode"))
                    {
                        ViewModel.PostalCodeError = notificationText;
                    }
                }
            });
        }
    }

    /// <summary>
    /// DateTime.MinValue and DateTime.MaxValue are treated as "no birthday" and schedule nothing;
    /// any other date is scheduled with the constant lead time, keyed by the contact Id.
    /// </summary>
    private void ScheduleBirthdateIfNeeded(global::Postcard.Mobile.Data.Entities.Contact contact)
    {
        if (contact.Birthday == DateTime.MinValue ||
            contact.Birthday == DateTime.MaxValue)
            return;

        var notification = new BirthdayNotification
        {
            Id        = contact.Id,
            FirstName = contact.FirstName,
            LastName  = contact.LastName,
            Birthday  = contact.Birthday
        };

        BirthdayNotificationManager.ScheduleNotification(notification, Constants.BirthdayNotification.LeadTime);
    }

    /// <summary>
    /// Resets every error property, including ExtraError, which the validation loop never sets, so
    /// no message from a previous save remains.
    /// </summary>
    private void CleanErrors()
    {
        DispatcherHelper.CheckBeginInvokeOnUI(() =>
        {
            ViewModel.FirstNameError = null;
            ViewModel.LastNameError = null;
            ViewModel.ExtraError = null;
            ViewModel.StreetError = null;
            ViewModel.BuildingNameError = null;
            ViewModel.PhoneNumberError = null;
            ViewModel.BoxError = null;
            ViewModel.NumberError = null;
            ViewModel.CountryError = null;
            ViewModel.CityError = null;
            ViewModel.PostalCodeError = null;
        });
    }

    /// <summary>
    /// Loads the country as a view model item and maps the stored city entity. It then assigns the
    /// fields on the UI thread, turning a null Company into an empty string.
    /// </summary>
    private async Task SetRecipientAsync(global::Postcard.Mobile.Data.Entities.Contact contact)
    {
        var country = await CountryService.FirstOrDefaultAsync<CountryItemViewModel>(contact.CountryId);
        var city = Mapper.Map<CityItemViewModel>(await CityService.FirstOrDefaultAsync(contact.CityId));
        DispatcherHelper.CheckBeginInvokeOnUI(() =>
        {
            ViewModel.FirstName = contact.FirstName;
            ViewModel.LastName = contact.LastName;
            ViewModel.Company = contact.Company ?? string.Empty;
            ViewModel.Street = contact.Street;
            ViewModel.Box = contact.Box;
            ViewModel.BirthDate = contact.Birthday;
            ViewModel.State = contact.State;
            ViewModel.Country = country;
            ViewModel.City = city;
            ViewModel.Number = contact.Number;
        });
    }

    /// <summary>
    /// Runs only when no country is chosen yet, looking up the culture's default ISO code
    /// upper-cased.
    /// </summary>
    private async Task SetDefaultCountryIfNecessaryAsync()
    {
        if (ViewModel.Country == null)
        {
            var countryIsoCode = CultureInfosService.DefaultCountryISOCode.ToUpper();
            var countryItem= await CountryService.FirstOrDefaultByCountryCodeAsync<CountryItemViewModel>(countryIsoCode);

            DispatcherHelper.CheckBeginInvokeOnUI(() => { ViewModel.Country = countryItem; });
        }
    }

    private async Task<CountryItemViewModel> GetCountryOrDefaultAsync(string countryCode, string defaultCountryIsoCode)
    {
        // For example, a null countryCode with default "fr" looks up "FR". An unknown code such as
        // "zz" triggers a second lookup with the default. If both codes are null, a
        // NullReferenceException is thrown.
        var countryIsoCode = countryCode ?? defaultCountryIsoCode;

        if (countryIsoCode == null)
        {
            throw new NullReferenceException("countryIsoCode must not be null");
        }

        var country = await CountryService.FirstOrDefaultByCountryCodeAsync<CountryItemViewModel>(countryIsoCode.ToUpper());

        if (country == null)
        {
            country = await CountryService.FirstOrDefaultByCountryCodeAsync<CountryItemViewModel>(
                defaultCountryIsoCode.ToUpper());
        }

        return country;
    }

    #region ICreateContactViewModelDelegate

    public void MaxCharExtraFieldReached()
    {
        // The null-conditional call makes this a no-op once the delegate is gone.
        this.Delegate?.OnMaxCharExtraFieldReached();
    }

    /// <summary>
    /// Both save entry points share SaveAsync; this one keeps online address validation enabled.
    /// </summary>
    public Task OnSaveClickAsync() => SaveAsync();

    public Task OnSaveSkippingAddressValidationClickAsync()
    {
        return SaveAsync(true);
    }

    public void OnSaveCancelledClick()
    {
        // Only reports the cancellation to the delegate on the UI thread; the view model is left
        // unchanged.
        DispatcherHelper.CheckBeginInvokeOnUI(() => { this.Delegate?.OnContactSaveCancelled(); });
    }

    #endregion
}
