/*
 * Wraps the structured postal code and municipality name of an address.
 */
namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Request
{
    public class PostalCodeMunicipalityBindingModel
    {
        public StructuredPostalCodeMunicipalityBindingModel StructuredPostalCodeMunicipality { get; set; }
    }
}
