/*
 * Static string properties for recipient-address validation messages: empty first name, last name,
 * street, number, city and postal code, plus a maximum-length message. Each property is re-read
 * from L on every access, not cached.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Contact
{
    public static class CreateContactLowerCaseLocalizedModel
    {
        public static string LEmptyFirstname => L.recipient_address_empty_firstname;
        public static string LEmptyLastname => L.recipient_address_empty_lastname;
        public static string LEmptyStreet => L.recipient_address_empty_street;
        public static string LEmptyNumber => L.recipient_address_empty_number;
        public static string LEmptyCity => L.recipient_address_empty_city;
        public static string LEmptyPostalCode => L.recipient_address_empty_postal_code;
        public static string LMaxCharReached => L.recipient_address_max_char_reached;
    }
}
