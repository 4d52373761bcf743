/*
 * The outermost request object; its single property wraps the whole validation request.
 */
namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Request
{
    public class ValidateAddressesRequestBaseBindingModel
    {
        public ValidateAddressesRequestBindingModel ValidateAddressesRequest { get; set; }
    }
}
