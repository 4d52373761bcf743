/*
 * Validates a credits-transfer view model: Email must be non-empty and shaped like an email
 * address, and both failures report the same localized InvalidEmailError message.
 */
using FluentValidation;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Credits;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Credits;

namespace Postcard.Mobile.Client.Sydatia.Core.Validators
{
    public class CreditsTransferValidator : AbstractValidator<CreditsTransferViewModel>
    {
        private CreditsTransferLocalizedModel LocalizeModel { get; }
        public CreditsTransferValidator(CreditsTransferLocalizedModel localizedModel)
        {
            LocalizeModel = localizedModel;
            // Rules are registered after LocalizeModel is assigned, because the messages are read
            // from it at registration.
            ValidatorRules();
        }

        private void ValidatorRules()
        {
            RuleFor(vm => vm.Email).NotEmpty().WithMessage(LocalizeModel.InvalidEmailError).EmailAddress().WithMessage(LocalizeModel.InvalidEmailError);
        }
    }
}
