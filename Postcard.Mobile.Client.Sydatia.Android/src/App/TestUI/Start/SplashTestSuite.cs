/*
 * Registers one "Base" case that opens the splash activity at step 0, with its tutorial items
 * taken from the generated SplashInfosItemViewModels list.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Generated;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.SplashInfos;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Start;

public class SplashTestSuite : UITestSuiteActivity<SplashActivity, SplashInfosViewModel>
{
    public SplashTestSuite()
    {
        Name = "Splash";
        // Each call builds a new wrapper; the item list is whatever that generated member returns.
        Add("Base",() => new SplashInfosViewModel
        {
            CurrentStep = 0,
            TutorialItemViewModels = GeneratedViewModels.SplashInfosItemViewModels
        });
    }
}
