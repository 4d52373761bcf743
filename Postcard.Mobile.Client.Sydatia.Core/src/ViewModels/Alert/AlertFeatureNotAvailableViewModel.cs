/*
 * Alert telling the user a feature will be available soon, with a warning icon and a single Ok
 * action.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert
{
	public class AlertFeatureNotAvailableViewModel : AlertViewModel
	{
		public AlertFeatureNotAvailableViewModel()
		{
            Title = LocalizedModel.FeatureAvailableSoonTitle;
            Message = LocalizedModel.FeatureAvailableSoonMessage;
            IconName = "alert_warning_icon";
            AlertActionOneType = AlertActionType.Ok;
        }
	}
}
