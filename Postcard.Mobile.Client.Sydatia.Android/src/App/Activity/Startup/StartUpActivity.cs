using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Navigation;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.StartUp;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Startup;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Startup;

/// <summary>
/// The launcher: runs the start-up (countries, cities, user infos...), then opens the tutorial on a
/// first launch or Home afterwards, as the cross controller decides.
/// </summary>
[global::Android.App.Activity(MainLauncher = true, NoHistory = true, Theme = "@style/MobilePostcard.Splash.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
public class StartUpActivity : MvcActivityBase<StartUpViewModel, StartUpCrossController>, StartupCrossControllerDelegate
{
    private IApplicationNavigationService ApplicationNavigationService => ServiceLocator.Current.GetService<IApplicationNavigationService>()!;

    protected override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        Controller.Delegate = this;
        ViewModel.OnStartUpRxCommand.Execute().Subscribe();
    }

    public void GoToTutorial()
    {
        ApplicationNavigationService.OpenSplash(this);
        Finish();
    }

    public void GoToHome()
    {
        ApplicationNavigationService.OpenHome(this);
        Finish();
    }
}
