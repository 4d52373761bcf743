/*
 * Validates a contact form's view model with FluentValidation. Name, street, number, city and
 * postal code are required, while company, box and state may be empty, and every field has a
 * length cap. The constructor registers all rules once, so each error message, including its
 * formatted limit, is fixed when the validator is built.
 */
using FluentValidation;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;

using static Postcard.Mobile.Client.Core.UI.Constants;

namespace Postcard.Mobile.Client.Sydatia.Core.Validator
{
    public class CreateContactValidator : AbstractValidator<CreateOrEditContactViewModel>
    {
        public CreateContactValidator()
        {
            ApplyRules();
        }

        void ApplyRules()
        {
            // NotEmpty also rejects whitespace-only text. A null or empty value passes
            // MaximumLength, so it produces only the empty-name message.
            RuleFor(recipient => recipient.FirstName)
                .NotEmpty().WithMessage(L.recipient_address_empty_firstname)
                .MaximumLength(FirstNameMaxLenght).WithMessage(string.Format(L.recipient_address_max_char_reached, FirstNameMaxLenght));

            RuleFor(recipient => recipient.LastName)
                .NotEmpty().WithMessage(L.recipient_address_empty_lastname)
                .MaximumLength(FirstNameMaxLenght).WithMessage(string.Format(L.recipient_address_max_char_reached, FirstNameMaxLenght));

            // Company, Box and State have no NotEmpty rule, so null or empty passes and only
            // overlong text fails.
            RuleFor(recipient => recipient.Company)
               .MaximumLength(FirstNameMaxLenght).WithMessage(string.Format(L.recipient_address_max_char_reached, FirstNameMaxLenght));

            RuleFor(recipient => recipient.Street)
                .NotEmpty().WithMessage(L.recipient_address_empty_street)
                .MaximumLength(FirstNameMaxLenght).WithMessage(string.Format(L.recipient_address_max_char_reached, FirstNameMaxLenght));

            // Number and Box share a cap of 10: an 11-character value fails, and the message shows
            // 10.
            RuleFor(recipient => recipient.Number)
                .NotEmpty().WithMessage(L.recipient_address_empty_number)
                .MaximumLength(10).WithMessage(string.Format(L.recipient_address_max_char_reached, 10));

            RuleFor(recipient => recipient.Box)
                .MaximumLength(10).WithMessage(string.Format(L.recipient_address_max_char_reached, 10));

            RuleFor(recipient => recipient.CityName)
                .NotEmpty().WithMessage(L.recipient_address_empty_city)
                .MaximumLength(FirstNameMaxLenght).WithMessage(string.Format(L.recipient_address_max_char_reached, FirstNameMaxLenght));

            RuleFor(recipient => recipient.State)
                .MaximumLength(BasicAddressFamilyMaxLenght).WithMessage(string.Format(L.recipient_address_max_char_reached, BasicAddressFamilyMaxLenght));

            RuleFor(recipient => recipient.PostalCode)
                .NotEmpty().WithMessage(L.recipient_address_empty_postal_code)
                .MaximumLength(30).WithMessage(string.Format(L.recipient_address_max_char_reached, 30));
        }
    }
}
