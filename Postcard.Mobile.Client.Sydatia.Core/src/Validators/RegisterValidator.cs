/*
 * Validates the registration form view model with FluentValidation. The email must be non-empty
 * and a valid address, the password and its confirmation must be non-empty, and the terms
 * acceptance must not be false. Each failure message comes from the register localized model given
 * to the constructor.
 */
using FluentValidation;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Register;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Register;

namespace Postcard.Mobile.Client.Sydatia.Core.Validators
{
    public class RegisterValidator : AbstractValidator<RegisterViewModel>
    {
        RegisterLocalizedModel LocalizedModel { get; }

        public RegisterValidator(RegisterLocalizedModel localizedModel)
        {
            this.LocalizedModel = localizedModel;
            // The rules read their message strings while being built, so the localized model has
            // to be assigned first.
            this.ValidatorRules();
        }

        private void ValidatorRules()
        {
            RuleFor(c => c.Email)
                .NotEmpty().WithMessage(this.LocalizedModel.ErrorMandatoryFields)
                .EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible).WithMessage(this.LocalizedModel.ErrorEmailFields);

            RuleFor(c => c.Password)
                .NotEmpty().WithMessage(this.LocalizedModel.ErrorPasswordFields);

            // Only checks that the confirmation is present.
            RuleFor(c => c.ConfirmPassword)
                .NotEmpty().WithMessage(this.LocalizedModel.ErrorPasswordFields);

            // Only the value false fails this rule.
            RuleFor(c => c.CguAcceptance)
                .NotEqual(false)
                .WithMessage(this.LocalizedModel.ErrorCguNotAccepted);
        }
    }
}
