/*
 * Sender address data kept as plain text fields, with no navigation to other entities.
 */
using Quaritro.Models;

namespace Postcard.Mobile.Data.Entities
{
    public class ReturnAddress : IIdentifiable<int>
    {
        public int Id { get; set; }
        public string FirstName { get; set; } = null!;
        public string LastName { get; set; } = null!;
        public string? Company { get; set; }
        public string? PhoneNumber { get; set; }
        public string? BuildingName { get; set; }
        public string Street { get; set; } = null!;
        public string Number { get; set; } = null!;
        public string PostalCode { get; set; } = null!;
        public string? Box { get; set; }
        /// <summary>
        /// Holds the city name as text, not a City entity.
        /// </summary>
        public string City { get; set; } = null!;
        public string? State { get; set; }
        public string CountryCode { get; set; } = null!;
        public string CountryName { get; set; } = null!;
    }
}
