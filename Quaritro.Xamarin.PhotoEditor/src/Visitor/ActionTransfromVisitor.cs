/*
 * Calls a configurable callback on a transform and, for a compound transform, on each of its
 * direct sub-transforms.
 */
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Visitor;

public class ActionTransfromVisitor : ITransformVisitor
{
    public Action<IImageTransform> VisitTransform { get; set; }

    public void Visit(IImageTransform transform)
    {
        VisitTransform?.Invoke(transform);

        if (transform is ICompoundTransform compoundTransform)
        {
            // Only one level is covered: sub-transforms get the callback directly rather than
            // Visit, so deeper nesting is skipped.
            foreach (var subTransform in compoundTransform.SubTransforms)
            {
                VisitTransform?.Invoke(subTransform);
            }
        }
    }
}
