/*
 * A postal address to validate: its delivery point location, and its postal code with the
 * municipality.
 */
namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Request
{
    public class PostalAddressBindingModel
    {
        public DeliveryPointLocationBindingModel DeliveryPointLocation { get; set; }

        public PostalCodeMunicipalityBindingModel PostalCodeMunicipality { get; set; }
    }
}
