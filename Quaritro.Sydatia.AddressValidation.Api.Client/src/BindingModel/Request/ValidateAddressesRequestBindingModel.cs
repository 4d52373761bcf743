/*
 * The request body, holding the list of addresses to validate.
 */
namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Request
{
    public class ValidateAddressesRequestBindingModel
    {
        public AddressToValidateListBindingModel AddressToValidateList { get; set; }
    }
}
