/*
 * Registers one case for the layout test activity, labelled "0, 0, 1, 1", with a plain
 * ReactiveObject as its view model.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Tests;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI;

public class LayoutTestSuite : UITestSuiteActivity<TestLayoutActivity, ReactiveObject>
{
    public LayoutTestSuite()
    {
        Name = "Layout";
        Add("0, 0, 1, 1",() => new ReactiveObject());
    }
}
