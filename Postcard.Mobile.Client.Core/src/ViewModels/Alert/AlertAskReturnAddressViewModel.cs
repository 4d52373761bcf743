/*
 * Configures a warning that asks for a return address, with only a title and an empty message,
 * plus OK and cancel actions.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertAskReturnAddressViewModel : AlertViewModel
    {
        public AlertAskReturnAddressViewModel()
        {
        
            Title = LocalizedModel.AddReturnAddress;
            Message = "";
            IconName = "alert_warning_icon";
            AlertActionOneType = AlertActionType.Ok;
            AlertActionTwoType = AlertActionType.Cancel;
        }
    }
}
