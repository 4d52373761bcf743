/*
 * Supplies the return-address form's title, field labels, validate button and validation errors.
 * Labels read return_address_ keys while the empty-field and length errors read recipient_address_
 * keys. Each getter reads its L member on every access.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Register
{
    public class ReturnAddressLocalizedModel
    {
        public string Title => L.return_address;
        public string Subtitle => L.return_address_subtitle;
        public string Firstname => L.return_address_firstname;
        public string Lastname => L.return_address_lastname;
        public string Extra => L.return_address_extra;
        public string Street => L.return_address_street;
        public string Number => L.return_address_number;
        /// <summary>
        /// Box reads return_address_box, whereas PostcardLocalizedModel.Box reads
        /// recipient_address_box.
        /// </summary>
        public string Box => L.return_address_box;
        public string PostalCode => L.return_address_postalcode;
        public string City => L.return_address_city;
        public string ValidateButton => L.return_address_validate_button;
        /// <summary>
        /// ReturnAddressMissing reads an account_ key rather than a return_address_ key.
        /// </summary>
        public string ReturnAddressMissing => L.account_return_address_missing;
        /// <summary>
        /// The empty-field errors and MaxCharReached read recipient_address_ keys rather than
        /// return_address_ ones.
        /// </summary>
        public string EmptyFirstNameError => L.recipient_address_empty_firstname;
        public string EmptyLastNameError => L.recipient_address_empty_lastname;
        public string EmptyStreetError => L.recipient_address_empty_street;
        public string EmptyNumberError => L.recipient_address_empty_number;
        public string EmptyPostalCodeError => L.recipient_address_empty_postal_code;
        public string EmptyCityError => L.recipient_address_empty_city;
        public string MaxCharReached => L.recipient_address_max_char_reached;
    }
}
