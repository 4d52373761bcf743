/*
 * Shows an error alert with a caller-supplied message and a single close action.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertErrorViewModel : AlertViewModel
    {
        public AlertErrorViewModel(string message)
        {
            Title = LocalizedModel.PayAttention;
            Message = message;
            IconName = "alert_error";
            AlertActionOneType = AlertActionType.Close;
        }
    }
}
