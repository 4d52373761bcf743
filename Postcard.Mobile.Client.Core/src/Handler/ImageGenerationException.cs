/*
 * Exceptions raised when a card image cannot be generated, holding the card's photo and video
 * server ids and the photo's serialized transforms. The file-size subclass adds the byte count,
 * and GetProperties flattens all of this into string pairs, describing each viewable transform.
 */
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Postcard.Mobile.Client.Core.Serialization;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.Handler;

public class ImageGenerationException : Exception
{
    public int? PhotoServerId { get; }
    public int? VideoServerId { get; }
    public string? Transforms { get; }

    /// <summary>
    /// Reads card.Photo without a null check, so the card must have a photo; Video may be null,
    /// which leaves VideoServerId null.
    /// </summary>
    public ImageGenerationException(Card card, string? message, Exception? inner) : base(message, inner)
    {
        PhotoServerId = card.Photo.ServerId;
        VideoServerId = card.Video?.ServerId;
        Transforms = card.Photo.Transforms;
    }

    /// <summary>
    /// Constructors that take no card leave both ids and Transforms null.
    /// </summary>
    public ImageGenerationException()
    {
    }

    public ImageGenerationException(string? message) : base(message)
    {
    }

    public ImageGenerationException(string? message, Exception? inner) : base(message, inner)
    {
    }

    public ImageGenerationException(Card card) : this(card, null, null)
    {
    }
}

public class ImageGenerationFileSizeException : ImageGenerationException
{
    public long FileSizeInBytes { get; }

    public ImageGenerationFileSizeException(long fileSizeInBytes, Card card, string? message, Exception? inner)
        : base(card, message, inner)
    {
        FileSizeInBytes = fileSizeInBytes;
    }

    public ImageGenerationFileSizeException()
    {
    }

    public ImageGenerationFileSizeException(string? message) : base(message)
    {
    }

    public ImageGenerationFileSizeException(string? message, Exception? inner) : base(message, inner)
    {
    }

    public ImageGenerationFileSizeException(long fileSizeInBytes, Card card) : this(fileSizeInBytes, card, null, null)
    {
    }

    /// <summary>
    /// Missing ids are written as the literal text "null". For example, 2048 bytes with photo id 7
    /// and no video gives FileSizeInByte "2048", PhotoServerId "7" and VideoServerId "null".
    /// </summary>
    public Dictionary<string, string> GetProperties()
    {
        var transformSerializer = new JsonTransformSerializer();
        var transformsJson = Transforms;
        var result = new Dictionary<string, string>
        {
            { "FileSizeInByte", FileSizeInBytes.ToString() },
            { "PhotoServerId", PhotoServerId?.ToString() ?? "null" },
            { "VideoServerId", VideoServerId?.ToString() ?? "null"}
        };
        // Without transforms JSON, only the three base entries are returned.
        if (transformsJson == null) return result;

        // OfType drops transforms that are not viewable, so the count and indexes below cover only
        // the viewable ones.
        var transforms = transformSerializer
            .Deserialize(transformsJson)
            .OfType<IViewableTransform>()
            .ToList();

        if (transforms == null) return result;

        result["NumberOfTransforms"] = $"{transforms.Count}";
        // Two viewable transforms produce NumberOfTransforms "2" and keys TransformIndex-0 and
        // TransformIndex-1.
        for (var index = 0; index < transforms.Count; index++)
        {
            var transform = transforms[index];
            // Types not matched below keep their own Description text.
            var description = transform.Description;
            if (transform is DrawImageTransform drawImageTransform)
            {
                description = $"Angle:{drawImageTransform.Angle}," +
                    $"Rect:{drawImageTransform.NormalizedRectangleF}," +
                    $"Image:({drawImageTransform.ImageToDraw.GetImage().Width},{drawImageTransform.ImageToDraw.GetImage().Height})";
            }

            if (transform is DrawImageOvelayTransform drawImageOverlayTransform)
            {
                description = $"Rect:{drawImageOverlayTransform.NormalizedRectangleF}," +
                   $"Image:({drawImageOverlayTransform.ImageToDraw.GetImage().Width},{drawImageOverlayTransform.ImageToDraw.GetImage().Height})";
            }

            if (transform is DrawTextTransform drawTextTransform)
            {
                description = $"Text:{drawTextTransform.Text}," +
                   $"Angle:{drawTextTransform.Angle}," +
                   $"Rect:{drawTextTransform.NormalizedRectangleF}," +
                   $"Color:{drawTextTransform.Color}";
            }

            // A null description is stored as an empty string, so every value stays non-null.
            result[$"TransformIndex-{index}"] = description ?? "";
        }

        return result;
    }
}
