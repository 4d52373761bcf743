/*
 * Registers one "Base" case that opens StartUpActivity with a new default StartUpViewModel, under
 * the suite name "Startup Test".
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Startup;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Startup;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Start;

public class StartupTestSuite : UITestSuiteActivity<StartUpActivity, StartUpViewModel>
{
    public StartupTestSuite()
    {
        Name = "Startup Test";
        Add("Base",() => new StartUpViewModel());
    }
}
