/*
 * Validates login input for a User with FluentValidation. The email must be non-empty and a valid
 * address, and the password must be non-empty. Messages come from the sign-in localized model
 * passed to the constructor.
 */
using FluentValidation;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.SignIn;
using Postcard.Mobile.Client.Sydatia.Core.Models;

namespace Postcard.Mobile.Client.Sydatia.Core.Validators;

public class LoginValidator : AbstractValidator<User>
{
    private SignInLocalizedModel LocalizeModel { get; }

    public LoginValidator(SignInLocalizedModel localizedModel)
    {
        LocalizeModel = localizedModel;
        // Must run after the model is stored, because WithMessage reads the message strings while
        // the rules are being built.
        ValidatorRules();
    }

    private void ValidatorRules()
    {
        // A badly formed email is reported with the wrong-credentials message, not with a format
        // message.
        RuleFor(customer => customer.Email)
            .NotEmpty()
            .WithMessage(LocalizeModel.ErrorMandatoryFields)
            .EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible)
            .WithMessage(LocalizeModel.ErrorWrongCredentials);

        RuleFor(customer => customer.Password)
            .NotEmpty()
            .WithMessage(LocalizeModel.ErrorMandatoryFields);
    }
}
