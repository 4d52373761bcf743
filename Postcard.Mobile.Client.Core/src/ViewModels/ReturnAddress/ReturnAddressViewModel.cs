/*
 * Holds the fields of a return-address form and reacts to edits: when a field changes, its error
 * text is cleared, and choosing a Country or City fills in the fields that depend on it. The
 * constructor gets two services from the service locator, sets some fields to empty strings, sets
 * a default country, and then sets up the subscriptions in ConfigureBindings. WhenAnyValue emits
 * the current value as soon as it is subscribed, so each subscription runs once during
 * construction. The validate click and the company-length warning go out through a weakly held
 * delegate. The formatted address comes from the address formatter service, which is given the
 * whole view model.
 */
using Quaritro.Xamarin.CrossPlatform;
using Quaritro.Xamarin.Localize.Extensions.CrossPlatform;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.LocalizedModel.Register;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.City;
using Postcard.Mobile.Client.Core.ViewModels.Country;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.Serialization;

namespace Postcard.Mobile.Client.Core.ViewModels.ReturnAddress;

[DataContract]
public class ReturnAddressViewModel : BaseRxViewModelLocalized<ReturnAddressLocalizedModel>
{
    /// <summary>
    /// Company texts of this length or longer set ExtraError, so 100 characters already counts as
    /// reaching the limit.
    /// </summary>
    private const int ExtraFieldMaximumCharacters = 100;

    private readonly ICultureInfosService CultureInfosService;
    private readonly IAddressFormatterService AddressFormatterService;

    /// <summary>
    /// Held weakly so this view model does not keep its delegate alive; the getter returns null if
    /// no delegate was set or it has been collected.
    /// </summary>
    private WeakReference<IReturnAddressViewModelDelegate> _weakDelegate;
    [IgnoreDataMember]
    public IReturnAddressViewModelDelegate Delegate
    {
        private get
        {
            IReturnAddressViewModelDelegate strongDelegate = null;
            _weakDelegate?.TryGetTarget(out strongDelegate);

            return strongDelegate;
        }
        set
        {
            _weakDelegate = new WeakReference<IReturnAddressViewModelDelegate>(value);
        }
    }

    [IgnoreDataMember]
    public ReactiveCommand<Unit, Unit> ValidateClickCommand
    {
        get
        {
            // Each read of ValidateClickCommand builds a new command, which awaits the current
            // delegate's OnValidateClick when run.
            return ReactiveCommand.CreateFromTask(async () => await Delegate.OnValidateClick());
        }
    }

    /// <summary>
    /// True only when the country code is exactly "CN" or "US"; the comparison is case-sensitive,
    /// so "us" gives false.
    /// </summary>
    private readonly ObservableAsPropertyHelper<bool> _stateEnabled;
    public bool StateEnabled => _stateEnabled.Value;

    /// <summary>
    /// Unlike StateEnabled, this compares without regard to case against the service's default ISO
    /// code, and gives false when either the country or its code is null.
    /// </summary>
    private readonly ObservableAsPropertyHelper<bool> _isDefaultCountry;
    public bool IsDefaultCountry => _isDefaultCountry.Value;

    [Reactive]
    [DataMember]
    public string FirstName { get; set; }

    [Reactive]
    [DataMember]
    public string LastName { get; set; }

    [Reactive]
    [DataMember]
    public string Street { get; set; }

    [Reactive]
    [DataMember]
    public string BuildingName { get; set; }

    [Reactive]
    [DataMember]
    public string PhoneNumber { get; set; }

    [Reactive]
    [DataMember]
    public string Number { get; set; }

    [Reactive]
    [DataMember]
    public string Box { get; set; }

    [Reactive]
    [DataMember]
    public CountryItemViewModel Country { get; set; }

    [Reactive]
    [IgnoreDataMember]
    public bool IsLoading { get; set; }

    [Reactive]
    [DataMember]
    public bool IsEditing { get; set; }

    [Reactive]
    [DataMember]
    public CityItemViewModel City { get; set; }

    [Reactive]
    [DataMember]
    public string CountryName { get; set; }

    [Reactive]
    [DataMember]
    public string CityName { get; set; }

    [Reactive]
    [DataMember]
    public string PostalCode { get; set; }

    [Reactive]
    [DataMember]
    public string State { get; set; }

    [Reactive]
    [DataMember]
    public string Company { get; set; }

    /// <summary>
    /// Saved with the other data members, but it is not [Reactive], so setting it raises no change
    /// notification.
    /// </summary>
    [DataMember]
    public User User { get; set; }


    #region Errors

    /// <summary>
    /// None of the error strings below are serialized; ConfigureBindings sets each one back to null
    /// when its field changes.
    /// </summary>
    [Reactive]
    [IgnoreDataMember]
    public string FirstNameError { get; set; }

    [Reactive]
    [IgnoreDataMember]
    public string LastNameError { get; set; }

    [Reactive]
    [IgnoreDataMember]
    public string ExtraError { get; set; }

    [Reactive]
    [IgnoreDataMember]
    public string StreetError { get; set; }

    [Reactive]
    [IgnoreDataMember]
    public string NumberError { get; set; }

    [Reactive]
    [IgnoreDataMember]
    public string CityError { get; set; }

    [Reactive]
    [IgnoreDataMember]
    public string PostalCodeError { get; set; }

    [Reactive]
    [IgnoreDataMember]
    public string PhoneNumberError { get; set; }

    [Reactive]
    [IgnoreDataMember]
    public string BuildingNameError { get; set; } 

    [Reactive]
    [IgnoreDataMember]
    public string BoxError { get; set; }

    #endregion

    public ReturnAddressViewModel()
    {
        CultureInfosService = ServiceLocator.Current.GetService<ICultureInfosService>();
        AddressFormatterService = ServiceLocator.Current.GetService<IAddressFormatterService>();

        // Sets these fields to empty strings rather than null; other fields stay null until they
        // are set.
        CountryName = string.Empty;
        CityName = string.Empty;
        PostalCode = string.Empty;
        State = string.Empty;
        Company = string.Empty;

        _stateEnabled =
            this
                .WhenAnyValue(x => x.Country)
                .Select((CountryItemViewModel country) => 
                {
                    return country != null && (country.CountryCode == "CN" ||  country.CountryCode == "US");
                })
                .ToProperty(this, x => x.StateEnabled);

        _isDefaultCountry =
            this
                .WhenAnyValue(x => x.Country)
                .Select(country =>
                {
                    if(country == null)
                    {
                        return false;
                    }
                    return country.CountryCode?.Equals(CultureInfosService.DefaultCountryISOCode, StringComparison.OrdinalIgnoreCase) ?? false;
                })
                .ToProperty(this, x => x.IsDefaultCountry);


        // The two derived properties above are already subscribed, so setting this default also
        // updates StateEnabled and IsDefaultCountry.
        if (Country == null)
        {
            Country = new CountryItemViewModel()
            {
                CountryCode = CultureInfosService.DefaultCountryISOCode,
                Name = CultureInfosService.DefaultCountryName
            };
        }

        // Runs after the default country is set, so the Country subscription's first emission
        // copies its name into CountryName and clears City.
        ConfigureBindings();
    }

    private void ConfigureBindings()
    {
        this.WhenAnyValue(vm => vm.FirstName)
            .Subscribe(value =>
            {
                FirstNameError = null;
            });
        this.WhenAnyValue(vm => vm.LastName)
            .Subscribe(value =>
            {
                LastNameError = null;
            });
        this.WhenAnyValue(vm => vm.Street)
            .Subscribe(value =>
            {
                StreetError = null;
            });
        this.WhenAnyValue(vm => vm.BuildingName)
            .Subscribe(value =>
            {
                BuildingNameError = null;
            });
        this.WhenAnyValue(vm => vm.PhoneNumber)
            .Subscribe(value =>
            {
                PhoneNumberError = null;
            });
        this.WhenAnyValue(vm => vm.Number)
            .Subscribe(value =>
            {
                NumberError = null;
            });
        this.WhenAnyValue(vm => vm.Box)
            .Subscribe(value =>
            {
                BoxError = null;
            });
        this.WhenAnyValue(vm => vm.PostalCode)
            .Subscribe(value =>
            {
                PostalCodeError = null;
            });
        this.WhenAnyValue(vm => vm.CityName)
            .Subscribe(value =>
            {
                CityError = null;
            });
        this.WhenAnyValue(vm => vm.Company)
           .Subscribe(company =>
           {
               ExtraError = null;
               // A null company makes the comparison false, so ExtraError stays cleared. At 99
               // characters the error stays null; at 100 it is set and the delegate, if any, is
               // told.
               if (company?.Length >= ExtraFieldMaximumCharacters)
               {
                   // The limit, 100, is passed as the only format argument to the localized
                   // message.
                   ExtraError = string.Format(this.LocalizedModel.MaxCharReached, ExtraFieldMaximumCharacters);
                   Delegate?.MaxCharExtraFieldReached();
               }
           });

        // Choosing a city copies its name and postal code, and a null city blanks both. These
        // writes also clear CityError and PostalCodeError through their own subscriptions.
        this.WhenAnyValue(vm => vm.City)
            .Subscribe(city =>
            {
                CityName = city?.Name ?? string.Empty;
                PostalCode = city?.PostalCode ?? string.Empty;
            });

        this.WhenAnyValue(vm => vm.Country)
            .Subscribe(country =>
            {
                // A null country gives a null CountryName, not an empty string. Clearing City here
                // sets off the City subscription, so every change of country also blanks CityName
                // and PostalCode.
                CountryName = country?.Name;
                City = null;
            });
    }

    public string FormattedAddress()
    {
        // Gives the formatter the whole view model, so the result reflects the field values at the
        // time of the call.
        return AddressFormatterService.GetFormattedAddress(this);
    }
}
