/*
 * Exception raised when uploading a card's photo fails. The card constructor records the photo and
 * video server ids and the number of card addresses as RecipientsNumber. Other constructors leave
 * the ids null and the count zero.
 */
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.Handler;

public class PhotoUploadException : Exception
{
    public int? PhotoServerId { get; set; }
    public int? VideoServerId { get; set; }
    public int RecipientsNumber { get; set; }

    public PhotoUploadException(Card card, string? message, Exception? inner) : base(message, inner)
    {
        PhotoServerId = card.Photo.ServerId;
        VideoServerId = card.Video?.ServerId;
        RecipientsNumber = card.CardAddresses.Count;
    }

    public PhotoUploadException()
    {
    }

    public PhotoUploadException(string? message) : base(message)
    {
    }

    public PhotoUploadException(string? message, Exception? inner) : base(message, inner)
    {
    }
}
