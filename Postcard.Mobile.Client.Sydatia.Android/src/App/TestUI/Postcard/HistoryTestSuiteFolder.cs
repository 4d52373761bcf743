/*
 * A "History" folder whose only entry is the history suite, registered by type.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Postcard;

public class HistoryTestSuiteFolder : UITestSuiteFolder
{
    public HistoryTestSuiteFolder()
    {
        Name = "History";
        TestSuites = new AllTestsSuite().Add(typeof(HistoryTestSuite), "History"); 
    }
}
