/*
 * Validates a return address view model with FluentValidation. First name, last name, street,
 * number, city and postal code are required; company and box are optional and checked only for
 * length. The length limits are 100 characters for names, company, street and city, 10 for number
 * and box, and 30 for postal code. Each limit is passed into the localized max-length template, so
 * the message shows the limit of the rule that failed.
 */
using FluentValidation;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Register;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;
using Quaritro.Xamarin.CrossPlatform;

namespace Postcard.Mobile.Client.Sydatia.Core.Validators
{
    public class ReturnAddressValidator : AbstractValidator<ReturnAddressViewModel>
    {
        /// <summary>
        /// A property initializer runs before the constructor body, so the model is already
        /// resolved when ApplyRules reads its messages.
        /// </summary>
        private ReturnAddressLocalizedModel LocalizedModel { get; } = ServiceLocator.Current.GetService<ReturnAddressLocalizedModel>();

        public ReturnAddressValidator()
        {
            ApplyRules();
        }

        private void ApplyRules()
        {
            RuleFor(recipient => recipient.FirstName)
                .NotEmpty()
                .WithMessage(LocalizedModel.EmptyFirstNameError)
                .MaximumLength(100)
                .WithMessage(string.Format(LocalizedModel.MaxCharReached, 100));

            RuleFor(recipient => recipient.LastName)
                .NotEmpty()
                .WithMessage(LocalizedModel.EmptyLastNameError)
                .MaximumLength(100)
                .WithMessage(string.Format(LocalizedModel.MaxCharReached, 100));

            // Null or empty company passes; only values over 100 characters fail.
            RuleFor(recipient => recipient.Company)
                .MaximumLength(100)
                .WithMessage(string.Format(LocalizedModel.MaxCharReached, 100));

            RuleFor(recipient => recipient.Street)
                .NotEmpty()
                .WithMessage(LocalizedModel.EmptyStreetError)
                .MaximumLength(100)
                .WithMessage(string.Format(LocalizedModel.MaxCharReached, 100));

            // User can have a house with letter in the number
            RuleFor(recipient => recipient.Number)
                .NotEmpty()
                .WithMessage(LocalizedModel.EmptyNumberError)
                .MaximumLength(10)
                .WithMessage(string.Format(LocalizedModel.MaxCharReached, 10));

            // Box is optional like company; only values longer than 10 characters fail.
            RuleFor(recipient => recipient.Box)
                .MaximumLength(10)
                .WithMessage(string.Format(LocalizedModel.MaxCharReached, 10));

            RuleFor(recipient => recipient.CityName)
                .NotEmpty()
                .WithMessage(LocalizedModel.EmptyCityError)
                .MaximumLength(100)
                .WithMessage(string.Format(LocalizedModel.MaxCharReached, 100));

            // Postal codes may be up to 30 characters.
            RuleFor(recipient => recipient.PostalCode)
                .NotEmpty()
                .WithMessage(LocalizedModel.EmptyPostalCodeError)
                .MaximumLength(30)
                .WithMessage(string.Format(LocalizedModel.MaxCharReached, 30));
        }
    }
}
