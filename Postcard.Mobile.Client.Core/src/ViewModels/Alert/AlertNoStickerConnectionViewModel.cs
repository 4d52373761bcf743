/*
 * Configures a no-connection alert with the same without-cache title, message and icon as the
 * overlay alert, and a single OK action.
 */
using System;
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertNoStickerConnectionViewModel : AlertViewModel
    {
        public AlertNoStickerConnectionViewModel(Boolean hasCache)
        {
            Title = LocalizedModel.NoOverlayConnectionWithoutCacheAlertTitle;
            Message = LocalizedModel.NoOverlayConnectionWithoutCacheAlertMessage;
            IconName = "alert_no_connection";
            AlertActionOneType = AlertActionType.Ok ;
        }
    }
}
