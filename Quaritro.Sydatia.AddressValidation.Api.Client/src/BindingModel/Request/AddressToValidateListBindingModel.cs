/*
 * Holds one AddressToValidate; it has no collection property.
 */
namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Request
{
    public class AddressToValidateListBindingModel
    {
        public AddressToValidateBindingModel AddressToValidate { get; set; }
    }
}
