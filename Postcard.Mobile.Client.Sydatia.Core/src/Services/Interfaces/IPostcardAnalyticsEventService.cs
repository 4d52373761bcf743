/*
 * Declares one logging method per tracked app event. Most take no arguments, while a few carry a
 * name, type or value string, and card creation carries its card type and flags.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IPostcardAnalyticsEventService
{
    /// <summary>
    /// hasVideo and fromPopup both default to false, so omitting them passes false for each.
    /// </summary>
    void LogCreateCard(PostcardCardType postcardCardType, bool hasVideo = false, bool fromPopup = false);
    void LogOpenLocalNotification(string type);
    void LogCreateCardFromRecentContact();
    void LogTemplateChoose(string name);
    void LogImagePicked(string name);
    void LogAddCardText();
    void LogRecipientPicked();
    void LogCardReadyToSend();
    void LogCustomization(string value);
    void LogVideoPicked();
    void LogTransfertCredit();
    void LogReturnAddress();
    void LogUploadCanceled();
    void LogCardsSent();
    void LogCardsSentRefused();
    void LogCardsSentCanceled();
    void LogCardsSentUnknown();
    void LogLogin();
    void LogSignIn();
}
