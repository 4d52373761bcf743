
/*
 * Supplies the account screen's labels for email, birthdate, credits, credit transfer and return
 * address, plus a close button, each read from L on access.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Account
{
    public class AccountLocalizedModel
    {
        public string Title => L.account_title;
        public string Email => L.account_email;
        public string Birthdate => L.account_birthdate;
        public string Credits => L.account_credits;
        public string CreditsTransfer => L.account_credits_transfer;
        public string ReturnAddress => L.return_address;
        public string Close => L.mp_general_close;
    }
}
