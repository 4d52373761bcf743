/*
 * A recipient's address, with a link to one city and one country. The recipient is linked to cards
 * through CardAddress entries.
 */
using Quaritro.Models;
using System.Collections.Generic;

namespace Postcard.Mobile.Data.Entities
{
    public sealed class Recipient : IIdentifiable<int>
    {
        public int Id { get; set; }
        public string FirstName { get; set; } = null!;
        public string LastName { get; set; } = null!;
        public string Number { get; set; } = null!;
        public string? PhoneNumber { get; set; }
        public string? BuildingName { get; set; } = null!;
        public string Street { get; set; } = null!;
        public string? Company { get; set; }
        public string State { get; set; } = null!;
        public string? PostalCode { get; set; } = null!;
        public string? Box { get; set; } = null!;
        public bool Deleted { get; set; } = false;
        public long LastSend { get; set; }

        /// <summary>
        /// The HashSet starts out empty, so a new recipient's collection is never null and can be
        /// added to at once.
        /// </summary>
        public ICollection<CardAddress> CardAddresses { get; set; } = new HashSet<CardAddress>();

        public int CountryId { get; set; }
        public Country Country { get; set; } = null!;

        /// <summary>
        /// CityId is the foreign key that RecipientConfiguration uses for the City link.
        /// </summary>
        public int CityId { get; set; }
        public City City { get; set; } = null!;

    }
}
