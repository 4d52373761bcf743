/*
 * Records a failed photo upload together with the card's photo and video server ids and its
 * recipient count. The card constructor reads card.Photo and card.CardAddresses directly, so both
 * must be non-null; the other constructors leave the ids null and the count 0.
 */
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Sydatia.Core.Handler
{
    public class PhotoUploadException : Exception
    {
        public int? PhotoServerId { get; set; }
        public int? VideoServerId { get; set; }
        public int RecipientsNumber { get; set; }
        public PhotoUploadException(Card card, string message, Exception inner) : base(message, inner)
        {
            PhotoServerId = card.Photo.ServerId;
            VideoServerId = card.Video?.ServerId;
            RecipientsNumber = card.CardAddresses.Count;
        }

        public PhotoUploadException()
        {
        }

        public PhotoUploadException(string message) : base(message)
        {
        }

        public PhotoUploadException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
