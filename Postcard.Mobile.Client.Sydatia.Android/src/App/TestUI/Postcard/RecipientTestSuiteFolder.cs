/*
 * A "Recipient" folder holding one entry, the contact address suite, labelled "Address" here while
 * that suite names itself "RecipientAddress".
 */
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Recipient;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Postcard;

public class RecipientTestSuiteFolder : UITestSuiteFolder
{
    public RecipientTestSuiteFolder()
    {
        Name = "Recipient";
        TestSuites = new AllTestsSuite().Add(typeof(CreateContactAddressTestSuite), "Address"); 
    }
}
