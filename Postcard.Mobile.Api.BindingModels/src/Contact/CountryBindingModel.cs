/*
 * Country in the Contact namespace, holding an ISO code string and an English name.
 */
namespace Postcard.Mobile.Api.BindingModels.Contact
{
    public class CountryBindingModel
    {
        public string CodeISO { get; set; }
        public string NameEn { get; set; }
    }
}
