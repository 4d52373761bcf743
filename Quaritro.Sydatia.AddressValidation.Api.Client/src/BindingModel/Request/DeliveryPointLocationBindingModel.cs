/*
 * Wraps the structured street, number and box of a delivery point.
 */
namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Request
{
    public class DeliveryPointLocationBindingModel
    {
        public StructuredDeliveryPointLocationBindingModel StructuredDeliveryPointLocation { get; set; }
    }
}
