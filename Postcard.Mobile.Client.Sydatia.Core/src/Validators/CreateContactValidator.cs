/*
 * FluentValidation rules for the contact create-or-edit form. The name, street, number, city and
 * postal code fields are required, and every listed field has a maximum length. Each failure maps
 * to a localized message from the statically imported model.
 */
using FluentValidation;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using static Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Contact.CreateContactLowerCaseLocalizedModel;

namespace Postcard.Mobile.Client.Sydatia.Core.Validators
{
    public class CreateContactValidator : AbstractValidator<CreateOrEditContactViewModel>
    {
        public CreateContactValidator()
        {
            ApplyRules();
        }

        private void ApplyRules()
        {
            // The length message is formatted once, when the rule is built, using the same limit
            // passed to MaximumLength. Changing a limit therefore means changing both numbers: a
            // limit of 100 produces the LMaxCharReached text with 100 substituted.
            RuleFor(recipient => recipient.FirstName).NotEmpty().WithMessage(LEmptyFirstname).MaximumLength(100).WithMessage(string.Format(LMaxCharReached, 100));
            RuleFor(recipient => recipient.LastName).NotEmpty().WithMessage(LEmptyLastname).MaximumLength(100).WithMessage(string.Format(LMaxCharReached, 100));
            // Company, Box and State have no NotEmpty rule. Null or empty values pass, because
            // FluentValidation's length check ignores null.
            RuleFor(recipient => recipient.Company).MaximumLength(100).WithMessage(string.Format(LMaxCharReached, 100));
            RuleFor(recipient => recipient.Street).NotEmpty().WithMessage(LEmptyStreet).MaximumLength(100).WithMessage(string.Format(LMaxCharReached, 100)); ;
            // House numbers and boxes are capped at 10 characters, states at 80 and postal codes
            // at 30; the other fields allow 100.
            RuleFor(recipient => recipient.Number).NotEmpty().WithMessage(LEmptyNumber).MaximumLength(10).WithMessage(string.Format(LMaxCharReached, 10));
            RuleFor(recipient => recipient.Box).MaximumLength(10).WithMessage(string.Format(LMaxCharReached, 10));
            RuleFor(recipient => recipient.CityName).NotEmpty().WithMessage(LEmptyCity).MaximumLength(100).WithMessage(string.Format(LMaxCharReached, 100));
            RuleFor(recipient => recipient.State).MaximumLength(80).WithMessage(string.Format(LMaxCharReached, 80)); ;
            RuleFor(recipient => recipient.PostalCode).NotEmpty().WithMessage(LEmptyPostalCode).MaximumLength(30).WithMessage(string.Format(LMaxCharReached, 30));
        }
    }
}
