/*
 * The response body, holding the list of validation results.
 */
namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response
{
    public class ValidateAddressesResponseBindingModel
    {
        public ValidatedAddressResultListBindingModel ValidatedAddressResultList { get; set; }
    }
}
