/*
 * Supplies every string of the card history screen: the title, the actions offered on a card, the
 * pending and sent section headers, the date and recipient labels, the empty-state texts and the
 * ready-to-send prompt. No value is stored; each getter reads its L member on every access. This
 * means a change behind L shows up at the next binding refresh.
 */
using Quaritro.Xamarin.Localize.Extensions.CrossPlatform.Interfaces;

namespace Postcard.Mobile.Client.Core.LocalizedModel.History
{
    public class HistoryLocalizedModel
    {
        public string Title => L.history_title;
        public string ActionSendCard => L.history_action_send_card;
        public string ActionResendCard => L.history_action_resend_card;
        public string ActionEditCard => L.history_action_edit_card;
        public string ActionDeleteCard => L.history_action_delete_card;
        public string ActionCancel => L.history_action_cancel;
        public string PendingTitle => L.history_pending_section_title;
        /// <summary>
        /// The property name keeps the existing spelling of the key it reads, so renaming one
        /// without the other breaks bindings.
        /// </summary>
        public string SendedTitle => L.history_sended_section_title;
        public string CreatedOn => L.history_created_on;
        /// <summary>
        /// Named OrderedOn but reads the history_sent_on key.
        /// </summary>
        public string OrderedOn => L.history_sent_on;
        public string Recipients => L.history_recipients;
        public string NoRecipient => L.history_no_recipients;
        public string NoHistoryTitle => L.history_no_history_title;
        public string NoHistoryMessage => L.history_no_history_description;
        /// <summary>
        /// Shown in an alert before a card's details are downloaded for resending.
        /// </summary>
        public string ResendCardDownloadAlertMessage => L.history_resend_card_download_details_alert_message;
        public string ReadyToSendMultipleCardsLabel => L.history_ready_to_send_several_card_label;
        public string ReadyToSendMultipleCardsButton => L.history_ready_to_send_several_card_button;

    }
}
