/*
 * Links one card to one recipient, so a card can go to several recipients.
 */
namespace Postcard.Mobile.Data.Entities
{
    public class CardAddress
    {
        public int Id { get; set; }

        public int CardId { get; set; }
        public Card Card { get; set; } = null!;

        public int RecipientId { get; set; }
        public Recipient Recipient { get; set; } = null!;
    }
}
