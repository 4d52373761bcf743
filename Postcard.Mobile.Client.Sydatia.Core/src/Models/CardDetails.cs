/*
 * Mutable model for one card's content: a message, the recipient's name, company and postal
 * address, an ISO country code and English country name, a photo URL and FontSettings. Every field
 * except FontSettings is a string, and nothing here validates them.
 */
using Postcard.Mobile.Data.Entities.Owned;

namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public class CardDetails
    {
        public string Message { get; set; }
        public string Company { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string City { get; set; }
        public string ZipCode { get; set; }
        public string StreetAndNumber { get; set; }
        public string State { get; set; }
        public string CountryCodeISO { get; set; }
        public string CountryNameEN { get; set; }
        public string PhotoUrl { get; set; }
        public FontSettings FontSettings { get; set; }
    }
}
