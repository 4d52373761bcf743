/*
 * Reports contact save outcomes: inserted or updated with the contact id, cancelled, an address
 * needing confirmation through its validation result, an unrecognized address with its error, or
 * the extra field limit reached. The platform also supplies the contact form validator.
 */
using FluentValidation;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.AddressValidation;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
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
}
