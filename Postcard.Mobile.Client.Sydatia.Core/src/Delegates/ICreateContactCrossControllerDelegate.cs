/*
 * Callbacks that a contact create-or-edit screen raises toward its controller: insert, update and
 * cancel outcomes, address-check results, the extra-field length limit, and a FluentValidation
 * validator for the form.
 */
using FluentValidation;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Core.ViewModels.AddressValidation;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegates;

public interface ICreateContactCrossControllerDelegate
{
    void OnNewContactInserted(string contactId);
    void OnUpdateContact(string contactId);
    void OnContactSaveCancelled();
    void OnNeedValidateAddress(AddressValidationResultViewModel addressValidationResult);
    void OnValidationAddressNotRecognized(string error);
    void OnMaxCharExtraFieldReached();

   AbstractValidator<CreateOrEditContactViewModel> GetValidator();
}
