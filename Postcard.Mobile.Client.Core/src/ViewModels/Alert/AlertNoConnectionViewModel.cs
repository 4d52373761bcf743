/*
 * Configures the no-connection alert, with its own icon and a single close action.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertNoConnectionViewModel : AlertViewModel
    {
        public AlertNoConnectionViewModel()
        {
            Title = LocalizedModel.NoConnectionTitle;
            Message = LocalizedModel.NoConnectionMessage;
            IconName = "alert_no_connection";
            AlertActionOneType = AlertActionType.Close;
        }
    }
}
