/*
 * Credits callbacks: buy at a URL, require login, report no internet, and show a price alert view
 * model.
 */
using Postcard.Mobile.Client.Core.ViewModels.Alert;

namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface ICreditsCrossControllerDelegate
    {
        #region Methods

        void BuyCredits(string buyCreditsUrl);
        void SendOnNeedLogin();
        void OnNoInternet();
        void OnShowCreditsPriceAlert(AlertCreditsPricesViewModel vm);

        #endregion
    }
}
