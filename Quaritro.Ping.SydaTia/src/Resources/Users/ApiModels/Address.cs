/*
 * Postal address of a user, as street, number, box, postal code, city and country strings.
 */
namespace Quaritro.Ping.SydaTia.Resources.Users.ApiModels
{
    public class Address
    {
        public string Street { get; set; }
        public string Number { get; set; }
        public string Box { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
    }
}
