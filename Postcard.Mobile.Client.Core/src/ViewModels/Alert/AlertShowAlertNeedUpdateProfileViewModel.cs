/*
 * Configures the warning that the profile needs updating, with a single OK action.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertShowAlertNeedUpdateProfileViewModel : AlertViewModel
    {
        public AlertShowAlertNeedUpdateProfileViewModel() : base()
        {
            Title = LocalizedModel.NeedUpdateProfileAlertTitle;
            Message = LocalizedModel.NeedUpdateProfileAlertMessage;
            IconName = "alert_warning_icon";
            AlertActionOneType = AlertActionType.Ok;
        }
    }
}
