/*
 * Synchronous return-address store: AddOrUpdate writes a ReturnAddressViewModel, and Find reads
 * one back without any key.
 */
using Postcard.Mobile.Client.Core.ViewModels.ReturnAddress;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface IReturnAddressService
    {
        void AddOrUpdate(ReturnAddressViewModel returnAddressViewModel);
        ReturnAddressViewModel Find();
    }
}
