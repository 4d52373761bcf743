/*
 * Registers one "Base" case that opens the settings activity with a new default SettingsViewModel,
 * under the suite name "Settings".
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Settings;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Settings;

public class SettingsTestSuite : UITestSuiteActivity<SettingsActivity,SettingsViewModel>
{
    public SettingsTestSuite()
    {
        Name = "Settings";
        Add("Base",() => new SettingsViewModel());
    }
}
