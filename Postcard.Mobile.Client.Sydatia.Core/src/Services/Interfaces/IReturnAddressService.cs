/*
 * Declares synchronous storage of one return address view model: AddOrUpdate writes it, and Find
 * takes no key.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces
{
    public interface IReturnAddressService
    {
        void AddOrUpdate(ReturnAddressViewModel returnAddressViewModel);
        ReturnAddressViewModel Find();
    }
}
