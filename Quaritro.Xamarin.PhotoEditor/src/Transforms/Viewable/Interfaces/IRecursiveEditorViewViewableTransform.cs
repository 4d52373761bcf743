/*
 * Describes a viewable transform that returns an editor view, given the parent editor view.
 */
namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

public interface IRecursiveEditorViewViewableTransform : IViewableTransform
{
    IPhotoEditorView GetEditorView(IPhotoEditorView parentEditorView);
}
