/*
 * Alert for refused photo gallery access, using the shared permission title and gallery message,
 * an error icon, and Settings and No as its two actions.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert
{
    public class AlertAccessPhotoGalleryRefusedViewModel : AlertViewModel
    {
        public AlertAccessPhotoGalleryRefusedViewModel()
        {
            Title = LocalizedModel.ExceptionPermissionGeneralTitle;
            Message = LocalizedModel.PhotoGaleryDeniedMessage;
            IconName = "alert_error";
            AlertActionOneType = AlertActionType.Settings;
            AlertActionTwoType = AlertActionType.No;
        }
    }
}
