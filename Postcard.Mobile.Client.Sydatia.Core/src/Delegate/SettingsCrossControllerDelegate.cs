/*
 * Navigation from the settings screen: sign in, account, FAQ and CGU by URL, help desk by phone
 * number, version, disconnect, account deletion, debug, tutorial, contact, video, and a
 * no-internet notice.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface SettingsCrossControllerDelegate
    {
        void OnSignIn();

        void OnAccount();

        void OnFAQ(string url);

        void OnHelpDesk(string phoneNumber);

        void OnCGU(string url);

        void OnVersion();

        void OnDisconnect();

        void OnDeleteMyAccount();

        void OnDebug();

        void OnNoInternet();

        void OnTutorial();

        void OnContact();

        void OnVideo();
    }
}
