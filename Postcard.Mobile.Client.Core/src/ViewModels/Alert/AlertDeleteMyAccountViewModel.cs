/*
 * Configures the warning that confirms account deletion, with a delete-account action and a cancel
 * action.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertDeleteMyAccountViewModel : AlertViewModel
    {
        public AlertDeleteMyAccountViewModel()
        {
            Title = LocalizedModel.DeleteMyAccountAlertTitle;
            Message = LocalizedModel.DeleteMyAccountAlertMessage;
            IconName = "alert_warning_icon";
            AlertActionOneType = AlertActionType.DeleteMyAccount;
            AlertActionTwoType = AlertActionType.Cancel;
        }
    }
}
