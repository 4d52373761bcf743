/*
 * A compound transform that is also viewable and typed over its sub-transforms; given the
 * compound's saved data and one sub-transform, it returns that sub-transform's own saved data.
 */
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable
{
    public interface IViewableCompoundTransform<TViewableTransform> : IViewableTransform, ICompoundTransform<TViewableTransform>, ICompoundTransform
        where TViewableTransform : IImageTransform
    {
        object GetSavedDataOfSubTransform(ICompoundSavedData savedData, TViewableTransform transform);
    }
}
