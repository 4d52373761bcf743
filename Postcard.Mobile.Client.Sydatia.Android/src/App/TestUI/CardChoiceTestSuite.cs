/*
 * Registers a single "Base" case that opens the card choice activity with a default view model,
 * under the suite name "Card Choice".
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.CardChoice;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Card;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI;

public class CardChoiceTestSuite : UITestSuiteActivity<CardChoiceActivity, CardChoiceViewModel>
{
    public CardChoiceTestSuite()
    {
        Name = "Card Choice";
        Add("Base",() => new CardChoiceViewModel());
    }
}
