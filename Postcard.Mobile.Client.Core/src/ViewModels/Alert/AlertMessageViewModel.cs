/*
 * Starts with empty title, message and icon, and a close action only.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertMessageViewModel : AlertViewModel
    {
        public AlertMessageViewModel()
        {
            Title = "";
            Message = "";
            IconName = "";
        AlertActionOneType = AlertActionType.Close;
        }
    }
}
