/*
 * Configures the alert for when no sticker is found, using the sticker without-cache texts and a
 * single OK action.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertNoStickerFoundViewModel : AlertViewModel
    {
        public AlertNoStickerFoundViewModel() 
        {
            Title = LocalizedModel.NoStickerConnectionWithoutCacheAlertTitle;
            Message = LocalizedModel.NoStickerConnectionWithoutCacheAlertMessage;
            IconName = "alert_warning_icon";
            AlertActionOneType = AlertActionType.Ok;
        }
    }
}
