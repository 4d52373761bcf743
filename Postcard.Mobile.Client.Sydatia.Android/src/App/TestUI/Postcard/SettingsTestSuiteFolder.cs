/*
 * A "Settings" folder whose only entry is the settings suite, registered by type under the label
 * "Settings".
 */
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Settings;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Postcard;

public class SettingsTestSuiteFolder : UITestSuiteFolder
{
    public SettingsTestSuiteFolder()
    {
        Name = "Settings";
        TestSuites = new AllTestsSuite().Add(typeof(SettingsTestSuite), "Settings");
    }
}
