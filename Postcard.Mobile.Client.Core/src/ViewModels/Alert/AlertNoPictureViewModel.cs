/*
 * Preset alert for a missing picture, with localized title and message, its own icon and a single
 * Ok button.
 */
using System.Reactive;

namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertNoPictureViewModel: AlertViewModel
    {
        public AlertNoPictureViewModel()
        {
            this.Title = LocalizedModel.NoPictureTitle;
            this.Message = LocalizedModel.NoPictureMessage;
            this.IconName = "alert_no_picture_icon";
            // With no label override, the button shows LocalizedModel.Ok.
            this.AlertActionOneType = AlertActionType.Ok;
        }
    }
}
