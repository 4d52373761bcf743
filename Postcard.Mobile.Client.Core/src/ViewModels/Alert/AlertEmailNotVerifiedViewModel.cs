/*
 * Shows a warning with a message supplied by the caller, offering to change account or to close.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertEmailNotVerifiedViewModel : AlertViewModel
    {
        public AlertEmailNotVerifiedViewModel(string message)
        {
            Title = LocalizedModel.PayAttention;
            Message = message;
            IconName = "alert_warning_icon";
            AlertActionOneType = AlertActionType.ChangeAccount;
            AlertActionTwoType = AlertActionType.Close;
        }
    }
}
