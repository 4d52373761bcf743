/*
 * Reports which parts of the first suggested address are blank, so a caller can tell which fields
 * validation left empty. Every check reads only the first item of the first section, so that
 * section and item must exist. Whitespace-only text counts as empty, and a missing City counts as
 * an empty postal code and city name.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.AddressValidation
{
    public class AddressValidationViewModel
    {
        public AddressValidationResultViewModel AddressValidationResult { get; set; }

        public AddressValidationViewModel()
        {
        }

        public bool IsStreetEmpty()
        {
            return string.IsNullOrWhiteSpace(AddressValidationResult.Sections[0].Items[0].Street);
        }

        public bool IsNumberEmpty()
        {
            return string.IsNullOrWhiteSpace(AddressValidationResult.Sections[0].Items[0].Number);
        }

        public bool IsPostalCodeEmpty()
        {
            return string.IsNullOrWhiteSpace(AddressValidationResult.Sections[0].Items[0].City?.PostalCode);
        }

        public bool IsCityNameEmpty()
        {
            return string.IsNullOrWhiteSpace(AddressValidationResult.Sections[0].Items[0].City?.Name);
        }

        public bool IsBoxNumberEmpty()
        {
            return string.IsNullOrWhiteSpace(AddressValidationResult.Sections[0].Items[0].Box);
        }
    }
}
