/*
 * Supplies the registration error texts, the birthdate label and the terms link, each fetched from
 * L on access.
 */
namespace Postcard.Mobile.Client.Core.LocalizedModel.Register
{
    public class RegisterLocalizedModel
    {
        public string ErrorEmailFields => L.register_error_email_fields;

        public string ErrorPasswordFields => L.register_error_password_fields;

        public string ErrorMandatoryFields => L.register_error_mandatory_fields;

        public string ErrorCguNotAccepted => L.register_cgu_not_accepted_alert_message;

        public string Birthdate => L.account_birthdate;

        /// <summary>
        /// Reads the same link key as SettingsLocalizedModel.UrlCgu, so both properties return the
        /// same address.
        /// </summary>
        public string UrlCgu => L.external_link_cgu;
    }
}
