/*
 * Alert for refused phone book access, using the shared permission title, an error icon, and
 * Settings and No as its two actions.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert
{
	public class AlertAccessPhoneBookRefused : AlertViewModel
	{
		public AlertAccessPhoneBookRefused()
		{
            Title = LocalizedModel.ExceptionPermissionGeneralTitle;
            Message = LocalizedModel.ExceptionPhonebookDenied;
            IconName = "alert_error";
            AlertActionOneType = AlertActionType.Settings;
            AlertActionTwoType = AlertActionType.No;
		}
	}
}
