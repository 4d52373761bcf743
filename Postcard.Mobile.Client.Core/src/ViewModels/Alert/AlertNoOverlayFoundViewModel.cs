/*
 * Presets a no-overlay-found alert with a localized title and message and a warning icon.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertNoOverlayFoundViewModel : AlertViewModel
    {
        public AlertNoOverlayFoundViewModel()
        {
            Title = LocalizedModel.NoOverlayFoundTitle ;
            Message = LocalizedModel.NoOverlayFoundMessage;
            IconName = "alert_warning_icon";
            // Only the first action is set here, to OK.
            AlertActionOneType = AlertActionType.Ok;
        }
    }
}
