/*
 * Supplies the texts of the post-upload screen: a title and back button text, a subtitle for each
 * payment outcome, a resend text and two sharing texts. The outcomes are paid, refused, canceled
 * and unknown. Each outcome comes in a plural Cards variant and a singular Card variant, so the
 * number of cards involved decides which one is read. Every value is read from L when accessed.
 */
namespace Postcard.Mobile.Client.Core.LocalizedModel.Upload
{
    public class EndUploadLocalizedModel
    {
        public string Title => L.end_upload_title;

        public string BackButtonTitle => L.end_upload_back_button_title;
        #region Paid
        public string CardsPaid => L.end_upload_cards_status_paid_subtitle;
        public string CardPaid => L.end_upload_card_status_paid_subtitle;
        #endregion

        #region Refused

        public string CardsRefused => L.end_upload_cards_refused_paid_subtitle;
        public string CardRefused => L.end_upload_card_refused_paid_subtitle;

        #endregion
        #region Canceled

        public string CardsCanceled => L.end_upload_cards_canceled_paid_subtitle;
        public string CardCanceled => L.end_upload_card_canceled_paid_subtitle;

        #endregion

        #region Unknown
        public string CardsUnkown => L.end_upload_cards_status_unkown_subtitle;
        public string CardUnkown => L.end_upload_card_status_unkown_subtitle;

        #endregion

        /// <summary>
        /// Text for resending the cards, kept outside the outcome regions.
        /// </summary>
        public string ResendCards => L.end_upload_resend_cards;

        #region Facebook

        /// <summary>
        /// Both sharing texts read the general default share keys.
        /// </summary>
        public string TitleFacebook => L.end_upload_default_share_title;

        public string MessageFacebook => L.end_upload_default_share_text;

        #endregion
    }
}
