/*
 * City with a postal code and a name, deriving from the empty CityBaseBindingModel.
 */
namespace Postcard.Mobile.Api.BindingModels
{
    public class CityBindingModel : CityBaseBindingModel
    {
        public string PostalCode { get; set; }
        public string Name { get; set; }
    }
}
