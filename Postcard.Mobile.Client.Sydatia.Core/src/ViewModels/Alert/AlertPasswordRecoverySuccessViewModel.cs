/*
 * Configures the alert for successful password recovery, with a password recovery icon and a
 * single close action.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert
{
    public class AlertPasswordRecoverySuccessViewModel : AlertViewModel
    {
        public AlertPasswordRecoverySuccessViewModel()
        {
            Title = LocalizedModel.PasswordRecoverySuccessTitle;
            Message = LocalizedModel.PasswordRecoverySuccessMessage;
            IconName = "alert_password_recovery_icon";
            AlertActionOneType = AlertActionType.Close;
        }
    }
}
