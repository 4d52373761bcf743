/*
 * Declares a visitor with one Visit method that takes an image source.
 */
using Quaritro.Xamarin.PhotoEditor.Image;

namespace Quaritro.Xamarin.PhotoEditor.Visitor;

public interface IImageSourceVisitor
{
    void Visit(IImageSource imageSource);
}
