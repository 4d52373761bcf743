/*
 * A typed view of a compound transform; out lets ICompoundTransform<T> stand where a less derived
 * T is expected, and SubTransforms hides the non-generic list.
 */
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Interfaces;
using System.Collections.Generic;

namespace Quaritro.Xamarin.PhotoEditor.Transforms
{
    public interface ICompoundTransform<out TTransform>: ICompoundTransform, IImageTransform, ICloneable
        where TTransform : IImageTransform
    {
        IEnumerable<TTransform> SubTransforms { get; }
    }
}
