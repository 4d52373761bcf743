/*
 * Configures the error alert for a failed video trim, with a single OK action.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertVideoErrorOccured: AlertViewModel
    {
        public AlertVideoErrorOccured()
        {
            Title = LocalizedModel.VideoTrimingErrorTitle;
            Message = LocalizedModel.VideoTrimingErrorMessage;
            IconName = "alert_error";
            AlertActionOneType = AlertActionType.Ok;
        }
    }
}
