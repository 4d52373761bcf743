/*
 * Holds one text value per language code, each a separate string that may be null.
 */
namespace Postcard.Mobile.Api.BindingModels
{
    public class LocalizedPropertyBindingModel
    {
        public string FR { get; set; }
        public string NL { get; set; }
        public string EN { get; set; }
        public string DE { get; set; }
        public string LB { get; set; }
        public string AR { get; set; }
    }
}
