/*
 * Checks the password-recovery form's email field with FluentValidation. Only the constructor
 * taking a PasswordRecoveryLocalizedModel registers rules; the parameterless one registers none.
 */
using FluentValidation;
using FluentValidation.Validators;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.PasswordRecovery;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.PasswordRecovery;

namespace Postcard.Mobile.Client.Sydatia.Core.Validators
{
    public class PasswordRecoveryValidator : AbstractValidator<PasswordRecoveryViewModel>
    {
        PasswordRecoveryLocalizedModel LocalizeModel { get; }

        /// <summary>
        /// Registers no rules, so any view model validated through this instance has no email
        /// checks.
        /// </summary>
        public PasswordRecoveryValidator()
        {
        }

        public PasswordRecoveryValidator(PasswordRecoveryLocalizedModel localizedModel)
        {
            LocalizeModel = localizedModel;

            ValidatorRules();
        }


        private void ValidatorRules()
        {
            // WithMessage attaches only to NotEmpty, which comes last. A missing email gets
            // InvalidEmailError, while a non-empty malformed one gets FluentValidation's default
            // email message.
            RuleFor(loginVM => loginVM.Email)
                .EmailAddress(EmailValidationMode.AspNetCoreCompatible)
                .NotEmpty()
                .WithMessage(LocalizeModel.InvalidEmailError);
        }
    }
}
