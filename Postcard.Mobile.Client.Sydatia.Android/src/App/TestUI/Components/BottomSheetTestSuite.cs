/*
 * Registers one "Base" case for the bottom sheet test activity, with a plain ReactiveObject as its
 * view model.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Tests;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Components;

public class BottomSheetTestSuite : UITestSuiteActivity<BottomSheetTestActivity, ReactiveObject>
{
    public BottomSheetTestSuite()
    {
        Name = "BottomSheet";
        Add("Base",() => new ReactiveObject());
    }
}
