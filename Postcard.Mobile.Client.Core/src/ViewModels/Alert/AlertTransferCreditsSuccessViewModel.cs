/*
 * Configures the alert for a successful credit transfer, with a credits icon and a single close
 * action.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertTransferCreditsSuccessViewModel : AlertViewModel
    {
        public AlertTransferCreditsSuccessViewModel()
        {
            Title = LocalizedModel.TransferCreditsSuccessTitle;
            Message = LocalizedModel.TransferCreditsSuccessMessage;
            IconName = "alert_credits_icon";
            AlertActionOneType = AlertActionType.Close;
        }
    }
}
