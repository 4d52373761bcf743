/*
 * Configures the alert for a failed credit transfer, with a credits icon and a single close
 * action.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertTransferCreditsFailedViewModel :  AlertViewModel
    {
        public AlertTransferCreditsFailedViewModel()
        {
            Title = LocalizedModel.TransferCreditsFailureTitle;
            Message = LocalizedModel.TransferCreditsFailureMessage;
            IconName = "alert_credits_icon";
            AlertActionOneType = AlertActionType.Close;
        }
    }
}
