/*
 * Extends the image generation error with the generated file size and flattens everything into a
 * string dictionary for error reporting. GetProperties always emits the size and both server ids,
 * with "null" standing in for a missing id. It then deserializes the inherited Transforms string
 * and adds one entry per viewable transform. Constructors without a card leave Transforms null, so
 * only the three base entries appear.
 */
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Serialization;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Sydatia.Core.Handler
{
    public class ImageGenerationFileSizeException : ImageGenerationException
    {
        public long FileSizeInBytes { get; }

        /// <summary>
        /// Defers the card context to the base constructor, then stores the size, which stays 0 for
        /// the constructors that don't take one.
        /// </summary>
        public ImageGenerationFileSizeException(long fileSizeInBytes, Card card, string message, Exception inner) : base(card, message, inner)
        {
            FileSizeInBytes = fileSizeInBytes;
        }

        public ImageGenerationFileSizeException()
        {
        }

        public ImageGenerationFileSizeException(string message) : base(message)
        {
        }

        public ImageGenerationFileSizeException(string message, Exception inner) : base(message, inner)
        {
        }

        public ImageGenerationFileSizeException(long fileSizeInBytes, Card card) : this(fileSizeInBytes, card, null, null)
        {
        }

        /// <summary>
        /// Builds the report with fixed keys; per-transform keys are "TransformIndex-" plus the
        /// position in the filtered list, so with two viewable transforms the result has
        /// NumberOfTransforms "2", TransformIndex-0 and TransformIndex-1.
        /// </summary>
        public Dictionary<string, string> GetProperties()
        {
            var jsonSerializer = new JsonTransformSerializer();
            var properties = Transforms;

            Dictionary<string, string> props =  new Dictionary<string, string>
            {
                {"FileSizeInByte" ,FileSizeInBytes.ToString() ?? "0" },
                {"PhotoServerId", PhotoServerId?.ToString() ?? "null" },
                {"VideoServerId" , VideoServerId?.ToString() ?? "null" }
            };

            if (properties is not null)
            {
                // Deserializes the stored JSON and keeps only transforms implementing
                // IViewableTransform, so the count and indexes cover those alone, not every stored
                // transform.
                var transforms = jsonSerializer.Deserialize(properties).OfType<IViewableTransform>()?.ToList();

                if (transforms is null)
                {
                    return props;
                }

                props["NumberOfTransforms"] = $"{transforms.Count}";

                for (var i = 0; i < transforms.Count; i ++)
                {
                    var transform = transforms[i];
                    // Falls back to the transform's own Description when none of the type checks
                    // below match.
                    var desc = transform.Description;

                    // The checks run in sequence without else, so a transform matching more than
                    // one type keeps the description from the last match.
                    if (transform is DrawImageTransform portions)
                    {
                        // Image size is read by calling GetImage on the drawn image, so an image
                        // that can't be loaded surfaces as an exception from this method.
                        desc = $"Angle:{portions.Angle}," +
                            $"Rect:{portions.NormalizedRectangleF}," +
                            $"Image:({portions.ImageToDraw.GetImage().Width},{portions.ImageToDraw.GetImage().Height})";
                    }

                    if (transform is DrawImageOvelayTransform overlay)
                    {
                        desc = $"Rect:{overlay.NormalizedRectangleF}," +
                            $"Image:({overlay.ImageToDraw.GetImage().Width},{overlay.ImageToDraw.GetImage().Height})";
                    }

                    if (transform is DrawTextTransform text)
                    {
                        desc = $"Text:{text.Text}," +
                            $"Angle:{text.Angle}," +
                            $"Rect:{text.NormalizedRectangleF}," +
                            $"Color:{text.Color}";
                    }

                    // An absent description is stored as an empty string so every index still gets
                    // an entry.
                    props[$"TransformIndex-{i}"] = desc ?? "";
                }

            }

            return props;
        }
    }
}
