/*
 * Analytics events for the postcard flow. Every member returns void, so nothing can be awaited.
 * Most take no arguments, and the template, image, share and customization events each carry one
 * string.
 */
namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface IPostcardAnalyticsEventService
    {
        void LogSettings();
        void LogTemplateChoose(string name);
        void LogImagePicked(string name);
        void LogAddCardText();
        void LogRecipientPicked();
        void LogCardReadyToSend();
        void LogShare(string value);
        void LogFaq();
        void LogCustomization(string value);
        void LogVideoPicked();
        void LogTransfertCredit();
        void LogDisplayCredits();
        void LogReturnAddress();
        void LogUploadCanceled();
        void LogCardsSent();
        void LogLogin();
        void LogSignIn();
    }
}
