/*
 * Declares a visitor with one Visit method that takes a photo editor view.
 */
namespace Quaritro.Xamarin.PhotoEditor.Visitor;

public interface IPhotoEditorViewVisitor
{
    void Visit(IPhotoEditorView photoEditorView);
}
