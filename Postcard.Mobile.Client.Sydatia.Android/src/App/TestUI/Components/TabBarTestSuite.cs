/*
 * Registers one "Base" case that opens TabBarTestActivity with a fresh default TabBarViewModel
 * from each call of the factory.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Tests;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.TabBar;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Components;

public class TabBarTestSuite : UITestSuiteActivity<TabBarTestActivity, TabBarViewModel>
{
    public TabBarTestSuite()
    {
        Name = "TabBar";
        Add("Base",() => new TabBarViewModel());
    }
}
