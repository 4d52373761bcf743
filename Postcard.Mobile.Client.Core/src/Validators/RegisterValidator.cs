/*
 * Checks the register form: the email must be present and well formed, both password fields must
 * be non-empty, and the terms must be accepted. Every error message comes from the
 * RegisterLocalizedModel passed in, which is read once when the rules are built.
 */
using FluentValidation;
using FluentValidation.Validators;
using Postcard.Mobile.Client.Core.LocalizedModel.Register;
using Postcard.Mobile.Client.Core.ViewModels.Register;

namespace Postcard.Mobile.Client.Core.Validators
{
    public class RegisterValidator : AbstractValidator<RegisterViewModel>
    {
        private RegisterLocalizedModel LocalizedModel { get; }
        public RegisterValidator(RegisterLocalizedModel localizedModel)
        {
            // Must be assigned before ValidatorRules runs, because WithMessage reads the localized
            // strings at that point.
            LocalizedModel = localizedModel;
            ValidatorRules();
        }

        private void ValidatorRules()
        {
            // An empty email gets the mandatory-field message. A non-empty but malformed one gets
            // the email message, since each WithMessage applies to the check just before it.
            RuleFor(c => c.Email).NotEmpty().WithMessage(LocalizedModel.ErrorMandatoryFields).EmailAddress(EmailValidationMode.AspNetCoreCompatible).WithMessage(LocalizedModel.ErrorEmailFields);

            // Both password fields are only required to be non-empty, and they share one message.
            RuleFor(c => c.Password).NotEmpty().WithMessage(LocalizedModel.ErrorPasswordFields);
            RuleFor(c => c.ConfirmPassword).NotEmpty().WithMessage(LocalizedModel.ErrorPasswordFields);

            // Fails only when CguAcceptance equals false.
            RuleFor(c => c.CguAcceptance).NotEqual(false).WithMessage(LocalizedModel.ErrorCguNotAccepted);
        }
    }
}
