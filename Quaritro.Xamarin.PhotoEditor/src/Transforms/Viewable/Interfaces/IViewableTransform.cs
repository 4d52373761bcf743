/*
 * Extends IImageTransform with apply, disapply, start-editing and stop-editing calls on a photo
 * editor view, plus two events: one for the start of editing and one after an edit.
 */
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

public interface IViewableTransform : IImageTransform
{
    event EventHandler<TransformChangedEventArgs> StartEditingOnPhotoEditorView;

    event EventHandler<TransformChangedEventArgs> DidEditOnPhotoEditorView;

    /// <summary>
    /// Returns object rather than a typed value, so the caller must cast it to the concrete
    /// saved-data type.
    /// </summary>
    object ApplyOnPhotoEditorView(ApplyViewableTransformContext context);

    void DisapplyPhotoEditorView(DisapplyViewableTransformContext context);
    
    /// <summary>
    /// Also returns object, and the caller must cast this result too.
    /// </summary>
    object StartEditingPhotoEditorView(StartEditingViewableTransformContext context);

    void StopEditingPhotoEditorView(StopEditingViewableTransformContext context);
}
