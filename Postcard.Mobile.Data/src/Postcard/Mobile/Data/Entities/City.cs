/*
 * A city with its postal code and name, optionally linked to its country and to the recipients
 * that refer to it.
 */
using Quaritro.Models;
using System.Collections.Generic;

namespace Postcard.Mobile.Data.Entities
{
    public class City : IIdentifiable<int>
    {
        public int Id { get; set; }
        public string PostalCode { get; set; } = null!;
        public string Name { get; set; } = null!;

        public Country? Country { get; set; }

        public ICollection<Recipient>? Recipients { get; set; }
    }
}
