/*
 * Supplies the card choice screen's title and its single and multi-photo options.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Card
{
    public class CardChoiceLocalizedModel
    {
        public string Title => L.card_choice_title;
        public string SendPhoto => L.card_choice_send_photo;
        public string SendMultiPhoto => L.card_choice_send_multi_photo;
    }
}
