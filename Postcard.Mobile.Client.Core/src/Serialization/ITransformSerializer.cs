/*
 * Converts a sequence of image transforms into one string and back; Deserialize returns a concrete
 * List.
 */
using Quaritro.Xamarin.PhotoEditor.Interfaces;

namespace Postcard.Mobile.Client.Core.Serialization
{
    public interface ITransformSerializer
    {
        string Serialize(IEnumerable<IImageTransform> transforms);
        List<IImageTransform> Deserialize(string text);
    }
}
