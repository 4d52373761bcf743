/*
 * Validates the credits transfer form, requiring a non-empty email in the ASP.NET Core compatible
 * format and showing the same localized error for either failure.
 */
using FluentValidation;
using FluentValidation.Validators;
using Postcard.Mobile.Client.Core.LocalizedModel.Credits;
using Postcard.Mobile.Client.Core.ViewModels.Credits;

namespace Postcard.Mobile.Client.Core.Validators
{
    public class CreditsTransferValidator : AbstractValidator<CreditsTransferViewModel>
    {
        private CreditsTransferLocalizedModel LocalizeModel { get; }

        public CreditsTransferValidator(CreditsTransferLocalizedModel localizedModel)
        {
            LocalizeModel = localizedModel;

            ValidatorRules();
        }

        private void ValidatorRules()
        {
            // FluentValidation's EmailAddress lets null and empty values pass, so NotEmpty is what
            // rejects a blank field. Each WithMessage applies to the rule just before it.
            RuleFor(loginVM => loginVM.Email)
                .EmailAddress(EmailValidationMode.AspNetCoreCompatible)
                .WithMessage(LocalizeModel.InvalidEmailError)
                .NotEmpty()
                .WithMessage(LocalizeModel.InvalidEmailError);
        }
    }
}
