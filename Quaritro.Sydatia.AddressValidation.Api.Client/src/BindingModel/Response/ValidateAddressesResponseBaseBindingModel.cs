/*
 * The outermost response object; its single property wraps the whole validation response.
 */
namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response
{
    public class ValidateAddressesResponseBaseBindingModel
    {
        public ValidateAddressesResponseBindingModel ValidateAddressesResponse { get; set; }
    }
}
