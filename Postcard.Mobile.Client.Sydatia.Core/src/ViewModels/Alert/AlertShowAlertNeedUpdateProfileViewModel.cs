/*
 * Alert asking the user to update their profile, with the matching localized title and message, a
 * warning icon and one Ok action.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;

public class AlertShowAlertNeedUpdateProfileViewModel : AlertViewModel
{
    public AlertShowAlertNeedUpdateProfileViewModel()
    {
        Title = LocalizedModel.NeedUpdateProfileAlertTitle;
        Message = LocalizedModel.NeedUpdateProfileAlertMessage;
        IconName = "alert_warning_icon";
        AlertActionOneType = AlertActionType.Ok;
    }
}
