/*
 * Postal code and municipality name as strings; validated addresses in the response reuse this
 * type.
 */
namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Request
{
    public class StructuredPostalCodeMunicipalityBindingModel
    {
        public string PostalCode { get; set; }

        public string MunicipalityName { get; set; }
    }
}
