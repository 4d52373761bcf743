using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers;

/// <summary>
/// A typed drawer whose transform shows its image in an editor view of its own, which the saved
/// data of the apply step leads to.
/// </summary>
public abstract class ImageViewableTransformDrawer<TPhotoEditorView, TTransform, TSavedData, TEditingSavedData>
    : ViewableTransformDrawer<TPhotoEditorView, TTransform, TSavedData, TEditingSavedData>, IImageOverlayTransformDrawer
    where TPhotoEditorView : class, IPhotoEditorView
    where TTransform : class, IViewableTransform
    where TSavedData : class
    where TEditingSavedData : class
{
    public abstract TPhotoEditorView? GetEmbbededPhotoEditorView(object savedData);

    IPhotoEditorView IImageOverlayTransformDrawer.GetEmbbededPhotoEditorView(object savedData) => GetEmbbededPhotoEditorView(savedData);
}
