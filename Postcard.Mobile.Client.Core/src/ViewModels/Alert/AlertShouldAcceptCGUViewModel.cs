/*
 * Configures the warning that CGU terms were updated, with continue and consult actions.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertShouldAcceptCGUViewModel : AlertViewModel
    {
        public AlertShouldAcceptCGUViewModel() : base()
        {
            Title = LocalizedModel.CguTitle;
            Message = LocalizedModel.CguUpdatedAlertMessage;
            IconName = "alert_warning_icon";
            AlertActionOneType = AlertActionType.Continue;
            AlertActionTwoType = AlertActionType.Consult;
        }
    }
}
