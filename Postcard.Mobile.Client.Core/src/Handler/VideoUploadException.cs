/*
 * Exception raised when uploading a card's video fails. It records the photo and video server ids
 * and the card-address count. VideoServerId stays null when the card has no video, and
 * constructors without a card leave every field unset.
 */
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.Handler;

public class VideoUploadException : Exception
{
    public int? PhotoServerId { get; set; }
    public int? VideoServerId { get; set; }
    public int RecipientsNumber { get; set; }

    public VideoUploadException(Card card, string? message, Exception? inner) : base(message, inner)
    {
        PhotoServerId = card.Photo.ServerId;
        VideoServerId = card.Video?.ServerId;
        RecipientsNumber = card.CardAddresses.Count;
    }

    public VideoUploadException()
    {
    }

    public VideoUploadException(string? message) : base(message)
    {
    }

    public VideoUploadException(string? message, Exception? inner) : base(message, inner)
    {
    }
}
