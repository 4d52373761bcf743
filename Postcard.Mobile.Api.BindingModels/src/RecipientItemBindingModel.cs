/*
 * Describes one recipient's name, phone and postal address on top of the base recipient model,
 * with city and country as nested models rather than plain strings.
 */
namespace Postcard.Mobile.Api.BindingModels
{
    public class RecipientItemBindingModel : RecipientBaseBindingModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhoneNumber { get; set; }
        public string BuildingName { get; set; }
        public string Company { get; set; }
        public string Street { get; set; }
        public string Number { get; set; }
        public string Box { get; set; }
        public string PostalCode { get; set; }
        public string State { get; set; }
        public CityBindingModel City { get; set; }
        public CountryBindingModel Country { get; set; }
    }
}
