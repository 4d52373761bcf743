
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Account
{
    /// <summary>
    /// Supplies the strings for the account edit form: name, birthdate and return address labels,
    /// the save button and the CGU link text.
    /// </summary>
    public class EditAccountLocalizedModel
    {
        public string Title => L.account_title;
        public string Subtitle => L.account_subtitle;
        public string Firstname => L.account_firstname;
        public string Lastname => L.account_lastname;
        public string Birthdate => L.account_birthdate;
        public string ReturnAddress => L.return_address;
        /// <summary>
        /// Reads the recipient_edit key, so this label follows the recipient screen's edit text.
        /// </summary>
        public string Edit => L.recipient_edit;
        public string Save => L.mp_general_save;
        public string CguLink => L.gdpr_post_cgu_link;
    }
}
