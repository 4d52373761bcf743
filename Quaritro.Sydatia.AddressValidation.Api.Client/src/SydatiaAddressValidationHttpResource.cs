/*
 * Exposes address validation as one asynchronous call. It posts the request model through the
 * inherited HTTP resource helpers and reads the reply back as the response binding model.
 */
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Request;
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response;
using Quaritro.Sydatia.AddressValidation.Api.Client.Http.Resources.Response;
using Quaritro.Sydatia.AddressValidation.Api.Client.Resources.Interfaces;
using System.Threading;
using System.Threading.Tasks;

namespace Quaritro.Sydatia.AddressValidation.Api.Client.Http.Resources
{
    public class SydatiaAddressValidationHttpResource : HttpResource, ISydatiaAddressValidationHttpResource
    {
        public SydatiaAddressValidationHttpResource(HttpSydatiaAddressValidationClient client, string relativeUri) : base(client, relativeUri)
        {
        }

        public async Task<ValidateAddressesResponseBaseBindingModel> ValidateAsync(ValidateAddressesRequestBaseBindingModel address, CancellationToken cancellationToken = default)
        {

            // The identity lambda leaves the base URI unchanged, so the post goes to this
            // resource's own address with no extra path. The token is passed on so the caller can
            // cancel the request.
            return await _PostAsync(baseUri => baseUri, address, cancellationToken: cancellationToken).As<ValidateAddressesResponseBaseBindingModel>(true);
        }
    }
}
