/*
 * Configures the alert that proposes adding a video, with a message of two localized lines and
 * custom captions for the yes and no buttons.
 */
using System.Text;
namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    public class AlertProposeToAddVideoViewModel: AlertViewModel
    {
        public AlertProposeToAddVideoViewModel()
        {
            Title = LocalizedModel.ProposeToAddVideoTitle;
            StringBuilder descBuilder = new StringBuilder();
            descBuilder.AppendLine(LocalizedModel.ProposeToAddVideoMessage);
            descBuilder.AppendLine(LocalizedModel.ProposeToAddVideoMessageCredits);
            Message = descBuilder.ToString();
            // These fields set the button captions directly, replacing the default texts for the
            // yes and no actions.
            _actionOneTitle = LocalizedModel.ProposeToAddVideoYesBtn;
            _actionTwoTitle = LocalizedModel.ProposeToAddVideoNoBtn;
            IconName = "alert_add_video_icon";
            AlertActionOneType = AlertActionType.Yes;
            AlertActionTwoType = AlertActionType.No;
        }
    }
}
