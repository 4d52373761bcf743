/*
 * Return address callbacks for the validation result and for an extra field reaching its character
 * limit; the implementer also supplies the FluentValidation validator for ReturnAddressViewModel.
 */
using FluentValidation;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.ViewModels.ReturnAddress;

namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface IReturnAddressCrossControllerDelegate
    {
        void OnValidateSuccess();
        void OnValidateError();
        void OnMaxCharExtraFieldReached();
        AbstractValidator<ReturnAddressViewModel> GetReturnAddressValidator();
    }
}
