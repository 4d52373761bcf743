/*
 * Alert for an updated CGU, showing the CGU title and update message under a warning icon, with
 * Continue and Consult actions.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert
{
	public class AlertShouldAcceptCGUViewModel : AlertViewModel
	{
		public AlertShouldAcceptCGUViewModel()
		{
            Title = LocalizedModel.CguTitle;
            Message = LocalizedModel.CguUpdatedAlertMessage;
            IconName = "alert_warning_icon";
            AlertActionOneType = AlertActionType.Continue;
            AlertActionTwoType = AlertActionType.Consult;
		}
	}
}
