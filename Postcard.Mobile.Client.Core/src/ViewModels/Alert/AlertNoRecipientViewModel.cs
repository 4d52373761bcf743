/*
 * Preset alert for a missing recipient, with localized title and message, its own icon and a
 * single Ok button.
 */
using System.Reactive;

namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertNoRecipientViewModel: AlertViewModel
    {
        public AlertNoRecipientViewModel()
        {
            this.Title = LocalizedModel.NoRecipientTitle;
            this.Message = LocalizedModel.NoRecipientMessage;
            this.IconName = "alert_no_recipient_icon";
            // With no label override, the button shows LocalizedModel.Ok.
            this.AlertActionOneType = AlertActionType.Ok;
        }
    }
}
