/*
 * A mutable postal address whose ToString renders a four-line text form.
 */
namespace Postcard.Mobile.Client.Core.Models
{
    public class ReturnAddress
    {
        public ReturnAddress()
        {
        }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Company { get; set; }

        public string Street { get; set; }

        public string BuildingName { get; set; }

        public string Number { get; set; }

        public string Box { get; set; }

        public string PostalCode { get; set; }

        public string City { get; set; }

        public string CountryName { get; set; }

        public string CountryCode { get; set; }

        public string State { get; set; }

        public override string ToString()
        {
            // Produces four lines: the names, then the number and street with an optional box,
            // then the postal code and city, then the country name. Box "2" gives "12 Main St ,2",
            // while an empty Box leaves a trailing space after the street. Company, BuildingName,
            // CountryCode and State are not included.
            return $"{FirstName} {LastName}\n{Number} {Street} {(string.IsNullOrEmpty(Box) ? "" : "," + Box)}\n{PostalCode} {City}\n{CountryName}";
        }
    }
}
