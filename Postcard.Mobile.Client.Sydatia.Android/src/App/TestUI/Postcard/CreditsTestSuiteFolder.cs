/*
 * A "Credits" folder whose only entry is the credits suite, added by type.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Postcard;

public class CreditsTestSuiteFolder : UITestSuiteFolder
{
    public CreditsTestSuiteFolder()
    {
        Name = "Credits";
        TestSuites = new AllTestsSuite().Add(typeof(CreditsTestSuite), "Credits");
    }
}
