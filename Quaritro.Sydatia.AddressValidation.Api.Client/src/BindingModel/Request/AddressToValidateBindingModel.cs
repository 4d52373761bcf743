/*
 * Wraps the postal address of one address to validate.
 */
namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Request
{
    public class AddressToValidateBindingModel
    {
        public PostalAddressBindingModel PostalAddress { get; set; }
    }
}
