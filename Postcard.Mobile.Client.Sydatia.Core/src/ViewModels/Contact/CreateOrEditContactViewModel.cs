/*
 * Holds the editable state of a contact form (name, address, company, phone and birthday) and
 * serializes only the members marked as data members. The constructor starts the text fields other
 * than Id as empty strings. It then derives four read-only reactive values from the selected
 * country and the birth date: the country name, whether the state field is enabled, whether the
 * country matches the default ISO code, and the formatted birthday. ConfigureBindings wires the
 * change handlers: editing a field clears its error, picking a city copies its name and postal
 * code, picking a country clears the city, and disabling the state field clears State. Save and
 * cancel actions go to a weakly held delegate, which is also told when the company text reaches
 * its limit.
 */
using System;
using System.Globalization;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.Serialization;
using Quaritro.Xamarin.CrossPlatform;
using Microsoft.Extensions.DependencyInjection;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact
{
    [DataContract]
    public class CreateOrEditContactViewModel : BaseRxViewModel
    {
        /// <summary>
        /// Shared limit for the company text. ShouldEditCompanyField uses it to block longer input,
        /// and the Company handler uses it to show the limit message.
        /// </summary>
        private const int ExtraFieldMaximumCharacters = 100;
        /// <summary>
        /// Resolved in a field initializer, so it is ready before the constructor body builds the
        /// IsDefaultCountry pipeline that reads it.
        /// </summary>
        private readonly ICultureInfosService CultureInfos = ServiceLocator.Current.GetService<ICultureInfosService>();
        /// <summary>
        /// A weak reference, so this view model does not keep its delegate alive.
        /// </summary>
        private WeakReference<ICreateContactViewModelDelegate> _weakDelegate;

        /// <summary>
        /// The getter is private and returns null when no delegate was set or the target has been
        /// collected; callers inside the class must allow for null.
        /// </summary>
        [IgnoreDataMember]
        public ICreateContactViewModelDelegate Delegate
        {
            private get
            {
                ICreateContactViewModelDelegate viewModel = null;
                _weakDelegate?.TryGetTarget(out viewModel);
                return viewModel;
            }
            set
            {
                _weakDelegate = new WeakReference<ICreateContactViewModelDelegate>(value);
            }
        }

        readonly ObservableAsPropertyHelper<string> _countryName;
        
        /// <summary>
        /// Each read of this property builds a new command that wraps the delegate's async save
        /// handler, with the delegate read at that moment.
        /// </summary>
        [IgnoreDataMember]
        public ReactiveCommand<Unit, Unit> OnSaveRecipientClickCommand => ReactiveCommand.CreateFromTask(Delegate.OnSaveClickAsync);

        /// <summary>
        /// Same as the save command, but bound to the delegate's handler for saving without address
        /// validation.
        /// </summary>
        [IgnoreDataMember]
        public ReactiveCommand<Unit, Unit> OnSaveRecipientClickSkippingAddressValidationCommand => ReactiveCommand.CreateFromTask(Delegate.OnSaveSkippingAddressValidationClickAsync);

        [IgnoreDataMember]
        public ReactiveCommand<Unit, Unit> OnSaveRecipientCancelledClickCommand => ReactiveCommand.Create(Delegate.OnSaveCancelledClick);

        /// <summary>
        /// Backs StateEnabled, which is fed by the Country pipeline built in the constructor.
        /// </summary>
        readonly ObservableAsPropertyHelper<bool> _stateEnabled;

        readonly ObservableAsPropertyHelper<bool> _isDefaultCountry;
        
        [DataMember]
        public string Id { get; set; }

        private string _firstName;

        [DataMember]
        [Reactive]
        public string FirstName
        {
            get => _firstName;
            set
            => this.RaiseAndSetIfChanged(ref _firstName, value);
        }

        private string _lastName;

        [DataMember]
        [Reactive]
        public string LastName
        {
            get => _lastName;
            set
            => this.RaiseAndSetIfChanged(ref _lastName, value);
        }

        private string _street;

        [DataMember]
        [Reactive]
        public string Street
        {
            get => _street;
            set
            => this.RaiseAndSetIfChanged(ref _street, value);
        }

        private string _buildingName;

        [DataMember]
        [Reactive]
        public string BuildingName
        {
            get => _buildingName;
            set
            => this.RaiseAndSetIfChanged(ref _buildingName, value);
        }

        private string _phoneNumber;

        [DataMember]
        [Reactive]
        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            => this.RaiseAndSetIfChanged(ref _phoneNumber, value);
        }

        private string _number;

        [DataMember]
        [Reactive]
        public string Number
        {
            get => _number;
            set
            => this.RaiseAndSetIfChanged(ref _number, value);
        }

        private string _box;

        [DataMember]
        [Reactive]
        public string Box
        {
            get => _box;
            set
            => this.RaiseAndSetIfChanged(ref _box, value);
        }

        private string _postalCode;

        [DataMember]
        [Reactive]
        public string PostalCode
        {
            get => _postalCode;
            set
            => this.RaiseAndSetIfChanged(ref _postalCode, value);
        }

        /// <summary>
        /// Set to null by ConfigureBindings whenever StateEnabled is false, so a state entered for
        /// one country does not survive a switch to a country without states.
        /// </summary>
        private string _state;

        [DataMember]
        [Reactive]
        public string State
        {
            get => _state;
            set
            => this.RaiseAndSetIfChanged(ref _state, value);
        }

        /// <summary>
        /// Left out of serialization because it is filled from the City member, which is
        /// serialized.
        /// </summary>
        private string _cityName;

        [IgnoreDataMember]
        [Reactive]
        public string CityName
        {
            get => _cityName;
            set
            => this.RaiseAndSetIfChanged(ref _cityName, value);
        }

        /// <summary>
        /// Tracks the Name of the selected Country, so it updates both when Country is replaced and
        /// when the current country's Name changes.
        /// </summary>
        public string CountryName => _countryName.Value;

        private string _company;

        [DataMember]
        [Reactive]
        public string Company
        {
            get => _company;
            set
            => this.RaiseAndSetIfChanged(ref _company, value);
        }

        /// <summary>
        /// Setting this copies the city's name and postal code into CityName and PostalCode, or
        /// empties both when it is null.
        /// </summary>
        private CityItemViewModel _city;

        [DataMember]
        [Reactive]
        public CityItemViewModel City
        {
            get => _city;
            set
            => this.RaiseAndSetIfChanged(ref _city, value);
        }

        /// <summary>
        /// Changing this resets City to null, which in turn empties CityName and PostalCode through
        /// the City handler.
        /// </summary>
        private CountryItemViewModel _country;

        [DataMember]
        [Reactive]
        public CountryItemViewModel Country
        {
            get => _country;
            set
            => this.RaiseAndSetIfChanged(ref _country, value);
        }

        private bool _isValidationAddressLoading;

        [Reactive]
        [IgnoreDataMember]
        public bool IsValidationAddressLoading
        {
            get => _isValidationAddressLoading;
            set
            => this.RaiseAndSetIfChanged(ref _isValidationAddressLoading, value);
        }

        public bool StateEnabled => _stateEnabled.Value;

        public bool IsDefaultCountry => _isDefaultCountry.Value;

        [ObservableAsProperty]
        [IgnoreDataMember]
        public string BirthdayFormatted { get; }

        /// <summary>
        /// DateTime.MinValue means no birthday is set; BirthdayFormatted is then null.
        /// </summary>
        private DateTime _birthDate;

        [DataMember]
        [Reactive]
        public DateTime BirthDate
        {
            get => _birthDate;
            set
            => this.RaiseAndSetIfChanged(ref _birthDate, value);
        }

        /// <summary>
        /// This and the other error properties are not serialized. ConfigureBindings clears most of
        /// them to null as soon as their source field changes.
        /// </summary>
        private string _firstNameError;

        [Reactive]
        [IgnoreDataMember]
        public string FirstNameError
        {
            get => _firstNameError;
            set
            => this.RaiseAndSetIfChanged(ref _firstNameError, value);
        }

        private string _lastNameError;

        [Reactive]
        [IgnoreDataMember]
        public string LastNameError
        {
            get => _lastNameError;
            set
            => this.RaiseAndSetIfChanged(ref _lastNameError, value);
        }

        private string _extraError;

        [Reactive]
        [IgnoreDataMember]
        public string ExtraError
        {
            get => _extraError;
            set
            => this.RaiseAndSetIfChanged(ref _extraError, value);
        }

        private string _buildingNameError;

        [Reactive]
        [IgnoreDataMember]
        public string BuildingNameError
        {
            get => _buildingNameError;
            set
            => this.RaiseAndSetIfChanged(ref _buildingNameError, value);
        }

        private string _phoneNumberError;

        [Reactive]
        [IgnoreDataMember]
        public string PhoneNumberError
        {
            get => _phoneNumberError;
            set
            => this.RaiseAndSetIfChanged(ref _phoneNumberError, value);
        }

        private string _streetError;

        [Reactive]
        [IgnoreDataMember]
        public string StreetError
        {
            get => _streetError;
            set
            => this.RaiseAndSetIfChanged(ref _streetError, value);
        }

        private string _boxError;

        [Reactive]
        [IgnoreDataMember]
        public string BoxError
        {
            get => _boxError;
            set
            => this.RaiseAndSetIfChanged(ref _boxError, value);
        }

        private string _numberError;

        [Reactive]
        [IgnoreDataMember]
        public string NumberError
        {
            get => _numberError;
            set
            => this.RaiseAndSetIfChanged(ref _numberError, value);
        }

        private string _countryError;

        [Reactive]
        [IgnoreDataMember]
        public string CountryError
        {
            get => _countryError;
            set
            => this.RaiseAndSetIfChanged(ref _countryError, value);
        }

        private string _cityError;

        [Reactive]
        [IgnoreDataMember]
        public string CityError
        {
            get => _cityError;
            set
            => this.RaiseAndSetIfChanged(ref _cityError, value);
        }

        private string _postalCodeError;

        [Reactive]
        [IgnoreDataMember]
        public string PostalCodeError
        {
            get => _postalCodeError;
            set
            => this.RaiseAndSetIfChanged(ref _postalCodeError, value);
        }

        /// <summary>
        /// Predicts the company length after replacing rangeLenght characters with newString, then
        /// checks it against the limit. For example, a 98-character company where 1 character is
        /// replaced by "abc" gives 98 + 3 - 1 = 100, which is allowed. Company must not be null;
        /// the constructor starts it empty.
        /// </summary>
        public bool ShouldEditCompanyField(string newString, int rangeLenght)
        {
            var newLength = Company.Length + newString.Length - rangeLenght;
            return ShouldEditText(newLength, ExtraFieldMaximumCharacters);
        }

        /// <summary>
        /// Inclusive check, so a length exactly equal to the maximum is accepted.
        /// </summary>
        private bool ShouldEditText(int newLenght, int maxLenght)
        {
            return newLenght <= maxLenght;
        }

        /// <summary>
        /// Exposed for ReactiveUI activation; created in the constructor.
        /// </summary>
        public ViewModelActivator Activator { get; }

        /// <summary>
        /// The text fields get empty strings before ConfigureBindings runs, so handlers such as the
        /// Company length check see non-null values from the start.
        /// </summary>
        public CreateOrEditContactViewModel()
        {
            FirstName = string.Empty;
            LastName = string.Empty;
            Street = string.Empty;
            BuildingName = string.Empty;
            PhoneNumber = string.Empty;
            Number = string.Empty;
            Box = string.Empty;
            PostalCode = string.Empty;
            State = string.Empty;
            CityName = string.Empty;
            Company = string.Empty;
            // MinValue is the "no birthday" marker that the BirthdayFormatted pipeline checks for.
            BirthDate = DateTime.MinValue;
            Activator = new ViewModelActivator();

            _countryName = this.WhenAnyValue(x => x.Country.Name)
                                 .ToProperty(this, x => x.CountryName);

            // Only the country codes "CN" and "US" enable the state field; a null country disables
            // it.
            _stateEnabled =
                this.WhenAnyValue(x => x.Country).Select(country => country != null &&
                                                               (country.CountryCode == "CN"
                                                            || country.CountryCode == "US"))
                                                 .ToProperty(this, x => x.StateEnabled);

            // Compares the country code with the default ISO code, ignoring case, so "be" matches
            // "BE". A null country or a null code yields false.
            _isDefaultCountry =
                this.WhenAnyValue(x => x.Country).Select(country => country is not null && country.CountryCode?.Equals(CultureInfos.DefaultCountryISOCode, StringComparison.OrdinalIgnoreCase) == true)
                                                 .ToProperty(this, x => x.IsDefaultCountry);

            // Formats with the current culture. For example, 12 March 1904 becomes "12 March" in
            // English, while 12 March 1990 becomes "12 March 1990".
            this.WhenAnyValue(vm => vm.BirthDate)
            .Select(dateTime =>
                     //Special Case. We are hiding the date at 1904. If the user pickd a special date we are just displaying an empty input in his native language. 
                     dateTime.Equals(DateTime.MinValue) ?  null : dateTime.ToString(dateTime.Year == 1904 ? "dd MMMM" : "dd MMMM yyyy", CultureInfo.CurrentCulture)).ToPropertyEx(this, vm => vm.BirthdayFormatted);

            ConfigureBindings();
        }

        /// <summary>
        /// WhenAnyValue emits the current value on subscribe, so every handler here runs once
        /// immediately. Errors start as null, and because Country starts null, StateEnabled is
        /// false and State is set to null right after construction.
        /// </summary>
        private void ConfigureBindings()
        {
            this.WhenAnyValue(vm => vm.FirstName).Subscribe(value =>
            {
                FirstNameError = null;
            });

            this.WhenAnyValue(vm => vm.LastName).Subscribe(value =>
            {
                LastNameError = null;
            });

            this.WhenAnyValue(vm => vm.Street).Subscribe(value =>
            {
                StreetError = null;
            });

            this.WhenAnyValue(vm => vm.BuildingName).Subscribe(value =>
            {
                BuildingNameError = null;
            });

            this.WhenAnyValue(vm => vm.PhoneNumber).Subscribe(value =>
            {
                PhoneNumberError = null;
            });

            this.WhenAnyValue(vm => vm.Number).Subscribe(value =>
            {
                NumberError = null;
            });

            this.WhenAnyValue(vm => vm.Box).Subscribe(value =>
            {
                BoxError = null;
            });

            this.WhenAnyValue(vm => vm.PostalCode).Subscribe(value =>
            {
                PostalCodeError = null;
            });

            this.WhenAnyValue(vm => vm.CityName).Subscribe(value =>
            {
                CityError = null;
            });

            // The error is cleared first so that shortening the text removes an earlier message.
            // It is shown again once the length reaches the limit, which includes exactly 100
            // characters.
            this.WhenAnyValue(vm => vm.Company).Subscribe((company) =>
            {
                ExtraError = null;
                if (company?.Length >= ExtraFieldMaximumCharacters)
                {
                    ExtraError = string.Format(L.recipient_address_max_char_reached, ExtraFieldMaximumCharacters);
                    // Null-conditional call, because the delegate may be unset or already
                    // collected.
                    Delegate?.MaxCharExtraFieldReached();
                }
            });

            // Writing CityName here also clears CityError through the CityName handler above, and
            // writing PostalCode clears PostalCodeError.
            this.WhenAnyValue(vm => vm.City).Subscribe(city =>
            {
                CityName = city?.Name ?? string.Empty;
                PostalCode = city?.PostalCode ?? string.Empty;
            });

            // Resets the selected city whenever the country changes, including the initial
            // emission.
            this.WhenAnyValue(vm => vm.Country).Subscribe((country) =>
            {
                City = null; // #2988 City list is updated after the country change, so we reset last selected city
            });

            // Only false values pass the filter, so enabling the state field leaves State
            // untouched.
            this.WhenAnyValue(vm => vm.StateEnabled).Where(enable => !enable).Subscribe(_ => State = null);
        }
    }
}
