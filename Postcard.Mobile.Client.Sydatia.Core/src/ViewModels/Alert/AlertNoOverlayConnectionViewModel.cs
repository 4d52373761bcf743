/*
 * Alert for a failed overlay connection, showing the without-cache title and message, a
 * no-connection icon and a single Ok action.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert
{
	public class AlertNoOverlayConnectionViewModel : AlertViewModel
	{
		public AlertNoOverlayConnectionViewModel(bool hasCache)
		{
            Title = LocalizedModel.NoOverlayConnectionWithoutCacheAlertTitle;
            Message = LocalizedModel.NoOverlayConnectionWithoutCacheAlertMessage;
            IconName = "alert_no_connection";
            AlertActionOneType = AlertActionType.Ok;
		}
	}
}
