/*
 * Credits screen callbacks: open the buy credits URL, require login, report no internet, or show a
 * credits price alert.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface ICreditsCrossControllerDelegate
    {
        void BuyCredits(string buyCreditsUrl);

        void SendOnNeedLogin();

        void OnNoInternet();

        void OnShowCreditsPriceAlert(AlertCreditsPricesViewModel vm);
    }
}
