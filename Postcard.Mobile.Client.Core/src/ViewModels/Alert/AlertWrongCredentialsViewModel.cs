/*
 * Configures the error alert for wrong credentials, with a single close action.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertWrongCredentialsViewModel : AlertViewModel
    {
        public AlertWrongCredentialsViewModel()
        {
            Title = LocalizedModel.WrongCredentialsTitle;
            Message = LocalizedModel.WrongCredentialsMessage;
            IconName = "alert_error";
            AlertActionOneType = AlertActionType.Close;
        }
    }
}
