/*
 * Lists the account suite, by type and labelled "Account", as the only entry in a folder also
 * named "Account".
 */
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Account;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Postcard;

public class AccountTestSuiteFolder : UITestSuiteFolder
{
    public AccountTestSuiteFolder()
    {
        Name = "Account";
        TestSuites = new AllTestsSuite().Add(typeof(AccountTestSuite), "Account");
    }
}
