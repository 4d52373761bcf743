/*
 * Declares an element that accepts a photo editor visitor, which is the double-dispatch entry
 * point.
 */
namespace Quaritro.Xamarin.PhotoEditor.Visitor;

public interface IPhotoEditorElement
{
    void Accept(IPhotoEditorVisitor visitor);
}
