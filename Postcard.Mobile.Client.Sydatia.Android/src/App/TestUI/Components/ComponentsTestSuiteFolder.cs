/*
 * Groups the tab bar and bottom sheet suites under "Components"; each Add takes a type and a label
 * and returns the collection, so calls chain.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Components;

public class ComponentsTestSuiteFolder : UITestSuiteFolder
{
    public ComponentsTestSuiteFolder()
    {
        Name = "Components";
        TestSuites = new AllTestsSuite()
            .Add(typeof(TabBarTestSuite), "TabBar") 
            .Add(typeof(BottomSheetTestSuite), "BottomSheet");
    }
}
