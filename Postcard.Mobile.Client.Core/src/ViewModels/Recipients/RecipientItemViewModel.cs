using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Quaritro.Xamarin.CrossPlatform;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Core.LocalizedModel.Constants;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.City;
using Postcard.Mobile.Client.Core.ViewModels.Country;
using Postcard.Mobile.Client.Localization;

namespace Postcard.Mobile.Client.Core.ViewModels.Recipients;
/// <summary>
/// Class RecipientItemViewModel.
/// Implements the <see cref="BaseRxViewModel" />
/// </summary>
/// <seealso cref="BaseRxViewModel" />
[SuppressMessage("ReSharper", "UnusedMember.Global")]
[DataContract]
public class RecipientItemViewModel : BaseRxViewModel
{
    /// <summary>
    /// Gets the address formatter service.
    /// </summary>
    /// <value>The address formatter service.</value>
    private IAddressFormatterService AddressFormatterService { get; } = ServiceLocator.Current.GetService<IAddressFormatterService>();

    /// <summary>
    /// Initializes a new instance of the <see cref="RecipientItemViewModel" /> class.
    /// </summary>
    public RecipientItemViewModel()
    {
    }

    /// <summary>
    /// Gets or sets the city.
    /// </summary>
    /// <value>The city.</value>
    [DataMember]
    public CityItemViewModel? City { get; set; }

    /// <summary>
    /// Gets or sets the country.
    /// </summary>
    /// <value>The country.</value>
    [DataMember]
    public CountryItemViewModel Country { get; set; }

    /// <summary>
    /// Gets or sets the identifier.
    /// </summary>
    /// <value>The identifier.</value>
    [DataMember]
    public int Id { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="RecipientItemViewModel" /> is deleted.
    /// </summary>
    /// <value><c>true</c> if deleted; otherwise, <c>false</c>.</value>
    [DataMember]
    public bool Deleted { get; set; }

    /// <summary>
    /// Gets or sets the first name.
    /// </summary>
    /// <value>The first name.</value>
    [DataMember]
    public string? FirstName { get; set; }

    /// <summary>
    /// Gets or sets the last name.
    /// </summary>
    /// <value>The last name.</value>
    [DataMember]
    public string? LastName { get; set; }

    /// <summary>
    /// Gets or sets the number.
    /// </summary>
    /// <value>The number.</value>
    [DataMember]
    public string? Number { get; set; }

    /// <summary>
    /// Gets or sets the street.
    /// </summary>
    /// <value>The street.</value>
    [DataMember]
    public string? Street { get; set; }

    /// <summary>
    /// Gets or sets the box.
    /// </summary>
    /// <value>The box.</value>
    [DataMember]
    public string? Box { get; set; }

    /// <summary>
    /// Gets or sets the name of the building.
    /// </summary>
    /// <value>The name of the building.</value>
    [DataMember]
    public string? BuildingName { get; set; }

    /// <summary>
    /// Gets or sets the phone number.
    /// </summary>
    /// <value>The phone number.</value>
    [DataMember]
    public string? PhoneNumber { get; set; }

    /// <summary>
    /// Gets or sets the company.
    /// </summary>
    /// <value>The company.</value>
    [DataMember]
    public string? Company { get; set; }

    /// <summary>
    /// Gets or sets the state.
    /// </summary>
    /// <value>The state.</value>
    [DataMember]
    public string? State { get; set; }

    /// <summary>
    /// Gets the postal code.
    /// </summary>
    /// <value>The postal code.</value>
    [IgnoreDataMember]
    public string PostalCode =>
       !string.IsNullOrEmpty(City?.PostalCode) ? City?.PostalCode + " " : string.Empty;

    /// <summary>
    /// Gets the name of the city.
    /// </summary>
    /// <value>The name of the city.</value>
    [IgnoreDataMember]
    public string CityName =>
       !string.IsNullOrEmpty(City?.Name) ? City?.Name + ", " : string.Empty;

    /// <summary>
    /// Gets the name of the country.
    /// </summary>
    /// <value>The name of the country.</value>
    [IgnoreDataMember]
    public string CountryName => Country.Name;

    /// <summary>
    /// Gets the name of the first name last.
    /// </summary>
    /// <value>The name of the first name last.</value>
    [IgnoreDataMember]
    public string FirstNameLastName => FirstName + " " + LastName;

    /// <summary>
    /// Gets the postal code city.
    /// </summary>
    /// <value>The postal code city.</value>
    [IgnoreDataMember]
    public string PostalCodeCity => string.IsNullOrWhiteSpace(PostalCode) ? City?.Name ?? "" : PostalCode + City?.Name;

    /// <summary>
    /// Gets the street number.
    /// </summary>
    /// <value>The street number.</value>
    [IgnoreDataMember]
    public string StreetNumber => Street + " " + Number;

    /// <summary>
    /// Gets the full address.
    /// </summary>
    /// <value>The full address.</value>
    [IgnoreDataMember]
    public string FullAddress => AddressFormatterService.GetFormattedAddress(this);
}
