/*
 * Requires a Card to have at least one address and a non-empty set of photo transforms before it
 * passes validation.
 */
using FluentValidation;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.Validators
{
    public class CardValidator : AbstractValidator<Card>
    {
        public CardValidator()
        {
            ValidatorRules();
        }

        private void ValidatorRules()
        {
            RuleFor(c => c.CardAddresses).NotEmpty();
            RuleFor(c => c.Photo.Transforms).NotEmpty();
        }
    }
}
