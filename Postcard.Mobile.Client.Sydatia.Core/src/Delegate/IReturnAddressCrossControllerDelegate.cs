/*
 * Return address outcomes: validation success or error and the extra field limit reached, plus the
 * form validator that the platform supplies.
 */
using FluentValidation;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface IReturnAddressCrossControllerDelegate
    {
        void OnValidateSuccess();

        void OnValidateError();

        void OnMaxCharExtraFieldReached();

        AbstractValidator<ReturnAddressViewModel> GetReturnAddressValidator();
    }
}
