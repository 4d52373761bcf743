/*
 * Contract of the address validation resource: one asynchronous call that sends a request binding
 * model and returns the response binding model, with an optional cancellation token.
 */
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Request;
using Quaritro.Sydatia.AddressValidation.Api.Client.BindingModel.Response;
using System.Threading;
using System.Threading.Tasks;

namespace Quaritro.Sydatia.AddressValidation.Api.Client.Resources.Interfaces
{
    public interface ISydatiaAddressValidationHttpResource
    {
        Task<ValidateAddressesResponseBaseBindingModel> ValidateAsync(ValidateAddressesRequestBaseBindingModel address, CancellationToken cancellationToken = default);
    }
}
