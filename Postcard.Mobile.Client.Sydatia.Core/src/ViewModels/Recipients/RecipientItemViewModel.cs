/*
 * Holds one recipient for display and serialization: DataMember properties carry the stored
 * values, while IgnoreDataMember properties are recomputed on every read and are left out of the
 * serialized form.
 */
using System.Runtime.Serialization;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Quaritro.Xamarin.CrossPlatform;
using Microsoft.Extensions.DependencyInjection;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients
{
    [DataContract]
    public class RecipientItemViewModel : BaseRxViewModel
    {
        /// <summary>
        /// Resolved from the service locator when the object is constructed, so the service must be
        /// registered before a recipient is created with new.
        /// </summary>
        IAddressFormatterService AddressFormatterService { get; } = ServiceLocator.Current.GetService<IAddressFormatterService>();

        public RecipientItemViewModel() { }

        [DataMember]
        public City.CityItemViewModel City { get; set; }

        [DataMember]
        public Country.CountryItemViewModel Country { get; set; }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public bool Deleted { get; set; }

        [DataMember]
        public long LastSend { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public string Street { get; set; }

        [DataMember]
        public string Box { get; set; }

        [DataMember]
        public string BuildingName { get; set; }

        [DataMember]
        public string PhoneNumber { get; set; }

        [DataMember]
        public string Company { get; set; }

        [DataMember]
        public string State { get; set; }

        /// <summary>
        /// Has a trailing space when present and is empty otherwise, so it can be put directly
        /// before a city name: postal code 1000 gives "1000 ".
        /// </summary>
        [IgnoreDataMember]
        public string PostalCode => !string.IsNullOrEmpty(this.City?.PostalCode) ? this.City.PostalCode + " " : string.Empty;

        [IgnoreDataMember]
        public string CityName => !string.IsNullOrEmpty(this.City?.Name) ? this.City.Name + ", " : string.Empty;

        [IgnoreDataMember]
        public string CountryName => this.Country.Name;

        [IgnoreDataMember]
        public string FirstNameLastName => $"{FirstName} {LastName}";

        /// <summary>
        /// With postal code 1000 and city Town this gives "1000 Town". Without a postal code it
        /// falls back to the city name alone, or to an empty string when City is null.
        /// </summary>
        [IgnoreDataMember]
        public string PostalCodeCity => string.IsNullOrWhiteSpace(PostalCode) ? this.City?.Name ?? "" : $"{PostalCode}{this.City.Name}";

        [IgnoreDataMember]
        public string StreetNumber => $"{Street} {Number}";

        [IgnoreDataMember]
        public string FullAddress => AddressFormatterService.GetFormattedAddress(this);
    }
}
