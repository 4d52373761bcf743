/*
 * A validated address. It uses the same structured street and postal code types as the request,
 * without the request's extra wrapper objects around them.
 */
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Request;

namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response
{
    public class ValidatedPostalAddressBindingModel
    {
        public StructuredDeliveryPointLocationBindingModel StructuredDeliveryPointLocation { get; set; }

        public StructuredPostalCodeMunicipalityBindingModel StructuredPostalCodeMunicipality { get; set; }
    }
}
