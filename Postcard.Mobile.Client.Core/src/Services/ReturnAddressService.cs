/*
 * Keeps a single return address as JSON in platform preferences under a fixed key. Saving
 * overwrites any earlier address, and reading deserializes the stored text back.
 */
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.ReturnAddress;
using Postcard.Mobile.Tools.Extensions;

namespace Postcard.Mobile.Client.Core.Services
{
    public class ReturnAddressService : IReturnAddressService
    {
        private const string returnAddressKey = "return_address_key";

        public ReturnAddressService()
        {
        }

        public void AddOrUpdate(ReturnAddressViewModel returnAddressViewModel)
        {
            Preferences.Set(returnAddressKey, returnAddressViewModel.ToJson());
        }

        public ReturnAddressViewModel Find()
        {
            // The default passed is null, so when no address was ever saved ToObject receives
            // null.
            return Preferences.Get(returnAddressKey, null).ToObject<ReturnAddressViewModel>();
        }
    }
}
