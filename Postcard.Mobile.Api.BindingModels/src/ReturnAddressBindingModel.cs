/*
 * Postal return address with names, company, building, street, number, box, postal code, city and
 * state, plus a nested CountryBindingModel. Its ToString output is embedded in the log text of
 * UserInfosBindingModel.
 */
using Newtonsoft.Json;

namespace Postcard.Mobile.Api.BindingModels
{
    public class ReturnAddressBindingModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public string BuildingName { get; set; }
        public string Street { get; set; }
        public string Number { get; set; }
        public string Box { get; set; }
        /// <summary>
        /// The JSON key is ZipCode while the code uses PostalCode, so renaming the property does
        /// not change the payload.
        /// </summary>
        [JsonProperty(PropertyName = "ZipCode")]
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public CountryBindingModel Country { get; set; }

        public override string ToString()
        {
            // Country is formatted through CountryBindingModel.ToString, so the output nests as
            // Country=[CountryBindingModel: CodeISO=..., Name=...]. BuildingName prints before
            // Company, unlike the property order.
            return string.Format(
                "[ReturnAddressBindingModel: FirstName={0}, LastName={1}, BuildingName={2}, Company={3}, Street={4}, Number={5}, Box={6}, PostalCode={7}, City={8}, Country={9}, State={10}]",
                FirstName, LastName, BuildingName, Company, Street, Number, Box, PostalCode, City, Country, State);
        }
    }
}
