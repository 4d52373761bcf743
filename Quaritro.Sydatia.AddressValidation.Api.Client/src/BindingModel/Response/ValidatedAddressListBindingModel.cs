/*
 * The validated addresses that a single result returns.
 */
using System.Collections.Generic;

namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response
{
    public class ValidatedAddressListBindingModel
    {
        public List<ValidatedAddressItemBindingModel> ValidatedAddress { get; set; }
    }
}
