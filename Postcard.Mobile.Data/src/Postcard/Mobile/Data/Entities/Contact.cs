/*
 * An address-book contact with postal address fields, a birthday, Deleted and IsDirty flags, and
 * required links to a country and city. The link to a recipient is optional.
 */
using System;
using Quaritro.Models;

namespace Postcard.Mobile.Data.Entities
{
    public class Contact : IIdentifiable<string>
    {
        public string Id { get; set; } = null!;
        public string FirstName { get; set; } = null!;
        public string LastName { get; set; } = null!;
        public string? Company { get; set; }
        public string Street { get; set; } = null!;
        public string Number { get; set; } = null!;
        public string? Box { get; set; }
        public string? PostalCode { get; set; }
        public string? State { get; set; }
        /// <summary>
        /// GetAllByHasBirthdateAsync treats DateTime.MinValue and DateTime.MaxValue here as no
        /// birthday.
        /// </summary>
        public DateTime Birthday { get; set; }
        public bool Deleted { get; set; }
        public bool IsDirty { get; set; }

        public int? RecipientId { get; set; }

        public int CountryId { get; set; }
        public Country Country { get; set; } = null!;

        public int CityId { get; set; }
        public City City { get; set; } = null!;
    }
}
