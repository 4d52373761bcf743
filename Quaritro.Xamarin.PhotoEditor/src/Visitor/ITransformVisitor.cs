/*
 * Declares a visitor with one Visit method that takes an image transform.
 */
using Quaritro.Xamarin.PhotoEditor.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Visitor;

public interface ITransformVisitor
{
    void Visit(IImageTransform transform);
}
