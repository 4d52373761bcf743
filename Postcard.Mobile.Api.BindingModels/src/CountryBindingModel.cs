/*
 * Country with an ISO code and a plain Name, as opposed to the NameEn field of the Contact
 * version.
 */
namespace Postcard.Mobile.Api.BindingModels
{
    public class CountryBindingModel : CountryBaseBindingModel
    {
        public string CodeISO { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Builds debug text such as [CountryBindingModel: CodeISO=BE, Name=Belgium]; null fields
        /// print as empty.
        /// </summary>
        public override string ToString()
        {
            return $"[CountryBindingModel: CodeISO={CodeISO}, Name={Name}]";
        }
    }
}
