
/*
 * Supplies the credit transfer form's title, subtitle, description, email placeholder, confirm
 * button and invalid-email error, each read from L.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Credits
{
    public class CreditsTransferLocalizedModel
    {
        public string Title => L.credits_transfer_title;
        public string SubTitle => L.credits_transfer_subtitle;
        public string Description => L.credits_transfer_description;
        public string EmailPlaceholder => L.credits_transfer_email_placeholder;
        public string Confirm => L.credits_transfer_confirm_button;
        public string InvalidEmailError => L.credits_transfer_invalid_email;
    }
}
