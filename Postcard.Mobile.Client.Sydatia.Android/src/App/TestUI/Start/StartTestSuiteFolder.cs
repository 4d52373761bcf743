/*
 * A "Start" folder listing the startup suite and then the splash suite, each registered by type
 * with a label.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Start;

public class StartTestSuiteFolder : UITestSuiteFolder
{
    public StartTestSuiteFolder()
    {
        Name = "Start";
        TestSuites = new AllTestsSuite()
            .Add(typeof(StartupTestSuite), "Startup")
            .Add(typeof(SplashTestSuite), "Splash");
    }
}
