/*
 * Collects the settings screen texts: account, help, notification, version, disconnect and account
 * deletion prompts, plus the FAQ, terms and account deletion links. Every property re-reads L on
 * each access, except Debug.
 */
namespace Postcard.Mobile.Client.Core.LocalizedModel.Settings
{
    public class SettingsLocalizedModel
    {
        public string Title => L.settings_title;

        public string MyAccount => L.settings_my_account;

        public string LoggIn => L.settings_loggin;

        public string Cgu => L.settings_cgu;

        public string Faq => L.settings_faq;

        public string Helpdesk => L.settings_helpdesk;

        public string Notification => L.settings_notification;

        public string AppVersion => L.settings_appversion;

        public string Disconnect => L.settings_disconnect;

        public string DisconnectAlertTitle => L.settings_disconnect_alert_title;

        public string DisconnectAlertMessage => L.settings_disconnect_alert_message;

        public string DeleteMyAccount => L.settings_delete_my_account;

        public string DeleteMyAccountAlertTitle => L.settings_delete_my_account_alert_title;

        public string DeleteMyAccountAlertMessage => L.settings_delete_my_account_alert_message;

        public string Tutorial => L.settings_tutorial;

        /// <summary>
        /// The helpdesk phone number is also read through L, so it can differ per language.
        /// </summary>
        public string HelpdeskPhoneNumber => L.settings_helpdesk_phonenumber;

        public string Cancel => L.mp_general_cancel;

        public string DeleteMyAccountConfirm => L.mp_general_delete_my_account;

        public string UrlFaq => L.external_link_faq;

        public string UrlCgu => L.external_link_cgu;

        public string UrlDeleteMyAccount => L.external_link_delete_my_account;

        /// <summary>
        /// A public mutable field holding a fixed literal rather than a value read from L. It does
        /// not change with the language, and any holder of an instance can overwrite it.
        /// </summary>
        public string Debug = "Debug";
    }
}
