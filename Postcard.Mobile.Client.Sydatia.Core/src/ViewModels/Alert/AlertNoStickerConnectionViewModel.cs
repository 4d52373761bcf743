/*
 * Alert for a failed sticker connection; it reuses the overlay connection title and message, with
 * a no-connection icon and a single Ok action.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert
{
	public class AlertNoStickerConnectionViewModel : AlertViewModel
	{
		public AlertNoStickerConnectionViewModel(bool hasCache)
		{
            Title = LocalizedModel.NoOverlayConnectionWithoutCacheAlertTitle;
            Message = LocalizedModel.NoOverlayConnectionWithoutCacheAlertMessage;
            IconName = "alert_no_connection";
            AlertActionOneType = AlertActionType.Ok;
		}
	}
}
