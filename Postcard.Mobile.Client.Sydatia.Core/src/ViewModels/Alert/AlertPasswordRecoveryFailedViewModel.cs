/*
 * Configures the alert for failed password recovery, with a password recovery icon and a single
 * close action.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert
{
    public class AlertPasswordRecoveryFailedViewModel : AlertViewModel
    {
        public AlertPasswordRecoveryFailedViewModel()
        {
            Title = LocalizedModel.PasswordRecoveryFailureTitle;
            Message = LocalizedModel.PasswordRecoveryFailureMessage;
            IconName = "alert_password_recovery_icon";
            AlertActionOneType = AlertActionType.Close;
        }
    }
}
