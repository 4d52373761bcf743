/*
 * Exception for a card whose video file cannot be found. Built from a card, it records the photo
 * and video server ids, the video file name and the number of card addresses. A card without video
 * leaves the video fields null, and the other constructors leave every field unset.
 */
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.Handler;

public class VideoFileNotFoundException : Exception
{
    public int? PhotoServerId { get; set; }
    public int? VideoServerId { get; set; }
    public string? VideoFileName { get; set; }
    public int RecipientsNumber { get; set; }

    public VideoFileNotFoundException(Card card, string? message, Exception? inner) : base(message, inner)
    {
        PhotoServerId = card.Photo.ServerId;
        VideoServerId = card.Video?.ServerId;
        VideoFileName = card.Video?.FileName;
        RecipientsNumber = card.CardAddresses.Count;
    }

    public VideoFileNotFoundException()
    {
    }

    public VideoFileNotFoundException(string? message) : base(message)
    {
    }

    public VideoFileNotFoundException(string? message, Exception? inner) : base(message, inner)
    {
    }
}
