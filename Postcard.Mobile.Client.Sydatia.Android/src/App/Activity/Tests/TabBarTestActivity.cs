/*
 * Hosts the tab bar under test by pointing the generic tab bar activity's controller, localized
 * model and view model at the ones this activity already holds, then loading its own layout and
 * selecting the test menu item.
 */
using Android.App;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Core.CrossControllers.TabBar;
using Postcard.Mobile.Client.Core.LocalizedModel.TabBar;
using Postcard.Mobile.Client.Core.ViewModels.TabBar;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Tests;

[global::Android.App.Activity]
public class TabBarTestActivity : TabBarActivity<TabBarViewModel, TabBarLocalizedModel, TabBarCrossController>
{
    protected override TabBarCrossController TabBarController => Controller;
    protected override TabBarLocalizedModel TabBarLocalizeModel => LocalizeModel;

    protected override TabBarViewModel TabBarViewModel
    {
        get => ViewModel;
        set
        {
            // Sets both, so the base's copy and ViewModel always hold the same object.
            base.TabBarViewModel = value;
            ViewModel = value;
        }
    }

    protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        SetContentView(Resource.Layout.TestTABBarLayout);
    }

    protected override int GetSelectedItems()
    {
        // The value of the assignment, the test menu id, is what gets returned.
        return TabBar.SelectedItemId = Resource.Id.menu_test;
    }
}
