/*
 * A "Return Address" folder whose suite collection is created with no entries added.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.ReturnAddress;

public class ReturnAddressTestSuiteFolder : UITestSuiteFolder
{
    public ReturnAddressTestSuiteFolder()
    {
        Name = "Return Address";
        TestSuites = new AllTestsSuite();
    }
}
