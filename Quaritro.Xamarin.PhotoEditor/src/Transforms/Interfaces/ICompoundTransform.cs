/*
 * A transform made of other transforms, listed through SubTransforms in their non-generic form.
 */
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using System.Collections.Generic;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Interfaces
{
    public interface ICompoundTransform: IImageTransform, ICloneable
    {
        IEnumerable<IImageTransform> SubTransforms { get; }
    }
}
