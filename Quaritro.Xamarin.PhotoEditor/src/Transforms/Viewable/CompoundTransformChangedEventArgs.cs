/*
 * Change event args that name the transform that changed and carry the inner event args that
 * caused the change.
 */
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable
{
    public class CompoundTransformChangedEventArgs(IViewableTransform transform, EventArgs subEventArgs) : TransformChangedEventArgs(transform)
    {
        public EventArgs SubEventArgs { get; } = subEventArgs;
    }
}
