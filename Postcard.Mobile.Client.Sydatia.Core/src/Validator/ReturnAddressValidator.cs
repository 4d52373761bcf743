/*
 * Validates a return address view model with FluentValidation, using the same fields and limits as
 * the contact rules except that State is not checked. Error texts come from a localized model
 * fetched from the service locator when the validator is created. The constructor then registers
 * all rules, reading those texts once.
 */
using FluentValidation;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Core.LocalizedModel.Register;
using Postcard.Mobile.Client.Core.ViewModels.ReturnAddress;
using Quaritro.Xamarin.CrossPlatform;

using static Postcard.Mobile.Client.Core.UI.Constants;
namespace Postcard.Mobile.Client.Sydatia.Core.Validator
{
    public class ReturnAddressValidator : AbstractValidator<ReturnAddressViewModel>
    {
        #region Dependency injection

        /// <summary>
        /// Initialized before the constructor body runs, so ApplyRules can read it. The service
        /// locator must already provide this model whenever a validator is created.
        /// </summary>
        ReturnAddressLocalizedModel LocalizedModel { get; } = ServiceLocator.Current.GetService<ReturnAddressLocalizedModel>();

        #endregion

        public ReturnAddressValidator()
        {
            ApplyRules();
        }

        void ApplyRules()
        {
            // MaxCharReached is a format string that receives the limit, here FirstNameMaxLenght.
            // A null or empty name fails only NotEmpty.
            RuleFor(recipient => recipient.FirstName)
                .NotEmpty().WithMessage(LocalizedModel.EmptyFirstNameError)
                .MaximumLength(FirstNameMaxLenght).WithMessage(string.Format(LocalizedModel.MaxCharReached, FirstNameMaxLenght));

            RuleFor(recipient => recipient.LastName)
                .NotEmpty().WithMessage(LocalizedModel.EmptyLastNameError)
                .MaximumLength(FirstNameMaxLenght).WithMessage(string.Format(LocalizedModel.MaxCharReached, FirstNameMaxLenght));

            RuleFor(recipient => recipient.Company)
               .MaximumLength(FirstNameMaxLenght).WithMessage(string.Format(LocalizedModel.MaxCharReached, FirstNameMaxLenght));

            RuleFor(recipient => recipient.Street)
                .NotEmpty().WithMessage(LocalizedModel.EmptyStreetError)
                .MaximumLength(FirstNameMaxLenght).WithMessage(string.Format(LocalizedModel.MaxCharReached, FirstNameMaxLenght));

            RuleFor(recipient => recipient.Number)
                .NotEmpty().WithMessage(LocalizedModel.EmptyNumberError)
                .MaximumLength(10).WithMessage(string.Format(LocalizedModel.MaxCharReached, 10));

            RuleFor(recipient => recipient.Box)
                .MaximumLength(10).WithMessage(string.Format(LocalizedModel.MaxCharReached, 10));

            RuleFor(recipient => recipient.CityName)
                .NotEmpty().WithMessage(LocalizedModel.EmptyCityError)
                .MaximumLength(FirstNameMaxLenght).WithMessage(string.Format(LocalizedModel.MaxCharReached, FirstNameMaxLenght));

            // The postal code cap is 30, wider than the 10 used for Number and Box: a 31-character
            // code fails, with 30 in the message.
            RuleFor(recipient => recipient.PostalCode)
                .NotEmpty().WithMessage(LocalizedModel.EmptyPostalCodeError)
                .MaximumLength(30).WithMessage(string.Format(LocalizedModel.MaxCharReached, 30));
        }
    }
}
