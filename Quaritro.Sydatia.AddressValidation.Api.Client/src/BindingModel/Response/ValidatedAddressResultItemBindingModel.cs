/*
 * The result for one submitted address: the errors found, and the validated addresses returned for
 * it.
 */
using System.Collections.Generic;

namespace Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response
{
    public class ValidatedAddressResultItemBindingModel
    {
        public List<ErrorItemBindingModel> Errors { get; set; }

        public ValidatedAddressListBindingModel ValidatedAddressList { get; set; }
    }
}
