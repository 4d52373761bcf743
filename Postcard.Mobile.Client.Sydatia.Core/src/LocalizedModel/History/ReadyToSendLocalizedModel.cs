/*
 * Supplies the selection texts for none, one and several selected cards, plus section title,
 * cancel and send labels; choosing among the three count texts is left to the caller.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.History
{
    public class ReadyToSendLocalizedModel
    {
        public string NoCardSelected => L.history_send_no_card_selected;
        public string OneCardSelected => L.history_send_one_card_selected;
        public string MultipleCardsSelected => L.history_send_multiple_cards_selected;
        public string ReadyToSendSectionTitle => L.history_ready_to_send_section_title;
        public string Cancel => L.mp_general_cancel;
        /// <summary>
        /// Send reads mp_send rather than an mp_general_ key, unlike Cancel above it.
        /// </summary>
        public string Send => L.mp_send;
    }
}
