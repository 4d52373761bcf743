/*
 * Links a transform to its untyped saved data; because it is covariant, an entry for a subtype
 * passes as one for its base.
 */
using Quaritro.Xamarin.PhotoEditor.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Entry
{
    public interface IViewableTransformEntry<out TTransform> 
        where TTransform : class, IImageTransform
    {
        TTransform Transform { get; }
        object SavedData { get; set; }
    }
}
