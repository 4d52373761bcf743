/*
 * Supplies the title for the country picker.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Country
{
    public class CountryLocalizedModel
    {
        public string Title => L.recipient_address_country;
    }
}
