/*
 * Configures the warning shown before the card layout changes, letting the user confirm with OK or
 * back out with cancel.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertChangeLayoutViewModel : AlertViewModel
    {
        public AlertChangeLayoutViewModel()
        {
            Title = LocalizedModel.ChangeLayoutTitle;
            Message = LocalizedModel.ChangeLayoutMessage;
            IconName = "alert_warning_icon";
            AlertActionOneType = AlertActionType.Ok;
            AlertActionTwoType = AlertActionType.Cancel;
        }
    }
}
