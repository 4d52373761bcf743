/*
 * Alert raised when validation does not recognize an address, showing a warning icon with Yes and
 * No actions for the user's answer.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert
{
	public class AlertAddressValidationNotRecognizedViewModel : AlertViewModel
	{
		public AlertAddressValidationNotRecognizedViewModel()
		{
            Title = LocalizedModel.AddressValidationErrorTitle;
            Message = LocalizedModel.AddressValidationNotRecognizedMessage;
            IconName = "alert_warning_icon";
            AlertActionOneType = AlertActionType.Yes;
            AlertActionTwoType = AlertActionType.No;
            
		}
	}
}
