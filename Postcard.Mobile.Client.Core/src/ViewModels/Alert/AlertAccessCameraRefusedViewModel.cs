/*
 * Configures the alert for denied camera access, using the general permission title, an error
 * icon, a settings action and a decline action.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertAccessCameraRefusedViewModel : AlertViewModel
    {
        public AlertAccessCameraRefusedViewModel()
        {
            Title = LocalizedModel.ExceptionPermissionGeneralTitle;
            Message = LocalizedModel.PhotoCameraDeniedMessage;
            IconName = "alert_error";
            AlertActionOneType = AlertActionType.Settings;
            AlertActionTwoType = AlertActionType.No;
        }
    }
}
