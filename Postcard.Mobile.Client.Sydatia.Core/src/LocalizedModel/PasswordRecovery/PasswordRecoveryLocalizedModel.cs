/*
 * Provides the password recovery texts (title, mail, recover text, confirm button and invalid
 * email error), each read from L on access.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.PasswordRecovery
{
    public class PasswordRecoveryLocalizedModel
    {
        public string Title => L.password_recovery_title;

        public string Mail => L.password_recovery_mail;

        public string Text => L.password_recovery_recover;

        public string Confirm => L.password_recovery_confirm_button;

        public string InvalidEmailError => L.password_recovery_email_error;
    }
}
