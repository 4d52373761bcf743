/*
 * Stores a single return address as JSON under one fixed key in the platform preferences store,
 * and each save overwrites the previous value.
 */
using Microsoft.Maui.Storage;

using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;
using Postcard.Mobile.Tools.Extensions;

namespace Postcard.Mobile.Client.Sydatia.Core.Services;


public class ReturnAddressService : IReturnAddressService
{
    const string returnAddressKey = "return_address_key";

    public ReturnAddressService()
    {

    }

    public void AddOrUpdate(ReturnAddressViewModel returnAddressViewModel)
    {
        Preferences.Set(returnAddressKey, returnAddressViewModel.ToJson());
    }

    public ReturnAddressViewModel Find()
    {
        // When nothing has been saved, the lookup default of null is what gets passed to ToObject.
        return Preferences.Get(returnAddressKey, null).ToObject<ReturnAddressViewModel>();
    }
}
