/*
 * Registers fifteen cases, "Crédits : 0" to "Crédits : 14", each returning its own default
 * CreditsViewModel, built once when the suite is constructed.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Credits;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Credits;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Postcard;

public class CreditsTestSuite : UITestSuiteActivity<CreditsActivity, CreditsViewModel>
{
    public CreditsTestSuite()
    {
        var viewModels = new CreditsViewModel[15];
        for (int i = 0; i < viewModels.Length; i++)
        {
            viewModels[i] = new CreditsViewModel();
        }

        for (int i = 0; i < viewModels.Length; i++)
        {
            // Each pass makes a new string for its lambda to capture; for i = 3 the case parses
            // "3" and returns viewModels[3].
            var credit = $"{i}";
            Add($"Crédits : {credit}",() => viewModels[int.Parse(credit)]);
        }
    }
}
