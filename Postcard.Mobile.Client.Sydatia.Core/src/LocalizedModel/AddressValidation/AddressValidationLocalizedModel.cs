
/*
 * Supplies the address validation screen's title, subtitle, headers for the entered and proposed
 * addresses, the use-button label and the not-recognized message.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.AddressValidation
{
    public class AddressValidationLocalizedModel
    {
        public string Title => L.address_validation_title;
        public string Subtitle => L.address_validation_subtitle;
        public string EnteredAddress => L.address_validation_entered_address;
        public string ProposedAddresses => L.address_validation_proposed_addresses;
        public string UseButtonTitle => L.address_validation_use_button_title;
        /// <summary>
        /// Reads the same exception key as
        /// AlertLocalizedModel.AddressValidationNotRecognizedMessage.
        /// </summary>
        public string AddressValidationNotRecognizedMessage => L.exception_validation_address_not_recognized;
    }
}
