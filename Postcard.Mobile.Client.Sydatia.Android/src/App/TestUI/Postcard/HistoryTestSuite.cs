/*
 * Registers one "Base" case that opens the history activity with a new default HistoryViewModel,
 * under the suite name "History".
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.History;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Postcard;

public class HistoryTestSuite : UITestSuiteActivity<HistoryActivity, HistoryViewModel>
{
    public HistoryTestSuite()
    {
        Name = "History";
        Add("Base", () => new HistoryViewModel());
    }
}
