/*
 * FluentValidation rules for a User at sign-in. Email and password must both be non-empty, and the
 * email must pass the ASP.NET Core-compatible address check, each failure carrying a text from the
 * sign-in localized model.
 */
using FluentValidation;
using Postcard.Mobile.Client.Core.LocalizedModel.SignIn;
using Postcard.Mobile.Client.Core.Models;

namespace Postcard.Mobile.Client.Core.ViewModels
{
    public class LoginValidator : AbstractValidator<User>
    {
        SignInLocalizedModel LocalizeModel { get; }

        public LoginValidator(SignInLocalizedModel localizedModel)
        {
            LocalizeModel = localizedModel;
            // The message strings are read from LocalizeModel while the rules are built, so it
            // must be assigned first.
            ValidatorRules();
        }

        void ValidatorRules()
        {
            RuleFor(customer => customer.Email).NotEmpty().WithMessage(LocalizeModel.ErrorMandatoryFields).EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible).WithMessage(LocalizeModel.ErrorWrongCredentials);
            RuleFor(customer => customer.Password).NotEmpty().WithMessage(LocalizeModel.ErrorMandatoryFields);
        }
    }
}
