/*
 * Lists the sign-in welcome suite, by type, as the only entry of a folder named "Start".
 */
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Postcard;

public class SignTestSuiteFolder : UITestSuiteFolder
{
    public SignTestSuiteFolder()
    {
        Name = "Start";
        TestSuites = new AllTestsSuite().Add(typeof(SignInWelcomeTestSuite), "SignInWelcome");
    }
}
