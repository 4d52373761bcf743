/*
 * Carries one card's message, recipient address, photo URL and font settings, as read back for an
 * order by CardApiHttpResource.DetailsAsync.
 */
namespace Postcard.Mobile.Api.BindingModels
{
    public class CardDetailsBindingModel
    {
        public string Message { get; set; }
        public string Company { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string City { get; set; }
        public string ZipCode { get; set; }
        public string StreetAndNumber { get; set; }
        public string State { get; set; }
        /// <summary>
        /// The country comes both as an ISO code and as an English name.
        /// </summary>
        public string CountryCodeISO { get; set; }
        public string CountryNameEN { get; set; }
        public string PhotoUrl { get; set; }
        public FontSettingsBindingModel FontSettings { get; set; }
    }
}
