/*
 * Configures the error alert for a video that is too long, with a single OK action.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertVideoTooLong : AlertViewModel
    {
        public AlertVideoTooLong()
        {
            Title = LocalizedModel.VideoTooLongTitle;
            Message = LocalizedModel.VideoTooLongMessage;
            IconName = "alert_error";
            AlertActionOneType = AlertActionType.Ok;
        }
    }
}
