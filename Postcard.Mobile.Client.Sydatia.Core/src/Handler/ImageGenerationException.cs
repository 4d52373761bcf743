/*
 * Carries diagnostic context for a failed card image generation. The card-based constructor copies
 * the photo and video server ids and the photo's serialized transforms string from the card at
 * construction time, so later edits to the card don't change what is reported. Card.Photo must be
 * non-null there, while a missing video just leaves VideoServerId null.
 */
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Handler;
using Postcard.Mobile.Client.Sydatia.Core.Serialization;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Sydatia.Core.Handler
{
    public class ImageGenerationException : Exception
    {
        public int? PhotoServerId { get; }
        public int? VideoServerId { get; }

        public string Transforms { get; }

        /// <summary>
        /// Reads card.Photo without a null check, so a card without a photo throws here instead of
        /// building the exception.
        /// </summary>
        public ImageGenerationException(Card card, string message, Exception inner) : base(message, inner)
        {
            PhotoServerId = card.Photo.ServerId;
            VideoServerId = card.Video?.ServerId;
            Transforms = card.Photo.Transforms;
        }

        /// <summary>
        /// The constructors without a card leave all three context properties null.
        /// </summary>
        public ImageGenerationException()
        {
        }

        public ImageGenerationException(string message) : base(message)
        {
        }

        public ImageGenerationException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Chains with a null message and no inner exception, so only the card context is recorded.
        /// </summary>
        public ImageGenerationException(Card card) : this(card, null, null)
        {
        }

    }
}
