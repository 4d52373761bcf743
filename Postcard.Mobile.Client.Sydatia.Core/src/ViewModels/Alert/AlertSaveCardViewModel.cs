/*
 * Alert asking whether to save the card, with its localized title and message, a warning icon, and
 * Yes and No actions.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;

public class AlertSaveCardViewModel : AlertViewModel
{
    public AlertSaveCardViewModel()
    {
        Title = LocalizedModel.SaveCardTitle;
        Message = LocalizedModel.SaveCardMessage;
        IconName = "alert_warning_icon";
        AlertActionOneType = AlertActionType.Yes;
        AlertActionTwoType = AlertActionType.No;
    }
}
