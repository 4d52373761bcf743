/*
 * One validated address, wrapping its postal address.
 */
namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response
{
    public class ValidatedAddressItemBindingModel
    {
        public ValidatedPostalAddressBindingModel PostalAddress { get; set; }
    }
}
