/*
 * Holds data from which GenerateTransform rebuilds a transform; covariant in the transform type.
 */
using Quaritro.Xamarin.PhotoEditor.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Serialization
{
    public interface ITransformData<out TTransform>
        where TTransform : IImageTransform
    {
        TTransform GenerateTransform();
    }
}
