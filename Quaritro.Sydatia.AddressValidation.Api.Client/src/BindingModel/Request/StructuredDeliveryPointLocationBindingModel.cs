/*
 * Street name, street number and box number as strings; validated addresses in the response reuse
 * this type.
 */
namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Request
{
    public class StructuredDeliveryPointLocationBindingModel
    {
        public string StreetName { get; set; }

        public string StreetNumber { get; set; }

        public string BoxNumber { get; set; }
    }
}
