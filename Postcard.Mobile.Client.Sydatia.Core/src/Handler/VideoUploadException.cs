/*
 * Records a failed video upload with the card's photo and video server ids and its recipient
 * count. The card constructor needs non-null Photo and CardAddresses; a card without a video
 * leaves VideoServerId null, and the card-free constructors leave every field at its default.
 */
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Sydatia.Core.Handler
{
    public class VideoUploadException : Exception
    {
        public int? PhotoServerId { get; set; }
        public int? VideoServerId { get; set; }
        public int RecipientsNumber { get; set; }
        public VideoUploadException(Card card, string message, Exception inner) : base(message, inner)
        {
            PhotoServerId = card.Photo.ServerId;
            VideoServerId = card.Video?.ServerId;
            RecipientsNumber = card.CardAddresses.Count;
        }

        public VideoUploadException()
        {
        }

        public VideoUploadException(string message) : base(message)
        {
        }

        public VideoUploadException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
