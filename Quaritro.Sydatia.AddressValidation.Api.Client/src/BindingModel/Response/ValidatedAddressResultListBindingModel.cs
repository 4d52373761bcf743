/*
 * Holds one result per submitted address in the validation response.
 */
using System.Collections.Generic;

namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response
{
    public class ValidatedAddressResultListBindingModel
    {
        public List<ValidatedAddressResultItemBindingModel> ValidatedAddressResult { get; set; }
    }
}
