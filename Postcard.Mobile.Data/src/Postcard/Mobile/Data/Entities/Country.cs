/*
 * A country with its code and names in several languages. The French, English and Dutch names are
 * required and the others are optional, and a Deleted flag is kept per country.
 */
using Quaritro.Models;
using System.Collections.Generic;

namespace Postcard.Mobile.Data.Entities
{
    public class Country : IIdentifiable<int>
    {
        public int Id { get; set; }
        public string CountryCode { get; set; } = null!;
        public string NameFR { get; set; } = null!;
        public string NameEN { get; set; } = null!;
        public string NameNL { get; set; } = null!;
        public string? NameDE { get; set; }
        public string? NameLB { get; set; }
        public string? NameAR { get; set; }
        public bool Deleted { get; set; }

        public ICollection<City>? Cities { get; set; }
    }
}
