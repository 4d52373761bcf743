/*
 * Answers whether single fields of a validated address are blank. Each check reads only the first
 * item of the first section of AddressValidationResult, so that result and both lists must be set
 * and non-empty. Whitespace-only values count as empty, and for postal code and city name a
 * missing City also counts as empty.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.AddressValidation;

public class AddressValidationViewModel
{
    
    public AddressValidationResultViewModel AddressValidationResult { get; set; }

    public AddressValidationViewModel()
    {
    }
    
    public bool IsStreetEmpty()
    {
        var street = AddressValidationResult.Sections[0].Items[0].Street;
        return string.IsNullOrWhiteSpace(street);
    }

    public bool IsNumberEmpty()
    {
        var number = AddressValidationResult.Sections[0].Items[0].Number;
        return string.IsNullOrWhiteSpace(number);
    }

    public bool IsPostalCodeEmpty()
    {
        var postalCode = AddressValidationResult.Sections[0].Items[0].City?.PostalCode;
        return string.IsNullOrWhiteSpace(postalCode);
    }

    public bool IsCityNameEmpty()
    {
        var cityName = AddressValidationResult.Sections[0].Items[0].City?.Name;
        return string.IsNullOrWhiteSpace(cityName);
    }

    public bool IsBoxNumberEmpty()
    {
        var box = AddressValidationResult.Sections[0].Items[0].Box;
        return string.IsNullOrWhiteSpace(box);
    }
}
