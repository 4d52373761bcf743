/*
 * Declares address validation that takes the contact being created or edited and asynchronously
 * returns an AddressValidationResultViewModel. The token is optional.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.AddressValidation;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;

public interface IAddressValidationService
{
    Task<AddressValidationResultViewModel> ValidateAsync(CreateOrEditContactViewModel addressToValidate, CancellationToken cancellationToken = default);
}
