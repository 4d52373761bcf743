/*
 * Registers one "Base" case for the return address screen; no Name is assigned in this
 * constructor.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.ReturnAddress;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.ReturnAddress;

public class ReturnAddressTestSuite : UITestSuiteActivity<ReturnAddressActivity, ReturnAddressViewModel>
{
    public ReturnAddressTestSuite()
    {
        Add("Base",() => ReturnAddressViewModel);
    }
    
    /// <summary>
    /// Each read returns a new default view model, so every factory call gets its own instance.
    /// </summary>
    public ReturnAddressViewModel ReturnAddressViewModel => new ReturnAddressViewModel();
}
