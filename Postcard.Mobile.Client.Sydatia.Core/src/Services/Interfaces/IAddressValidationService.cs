/*
 * Checks the address held by a contact create-or-edit view model and returns the outcome as an
 * AddressValidationResultViewModel, asynchronously and with cancellation.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Core.ViewModels.AddressValidation;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces
{
    public interface IAddressValidationService
    {
        Task<AddressValidationResultViewModel> ValidateAsync(CreateOrEditContactViewModel addressToValidate, CancellationToken cancellationToken = default);
    }
}
