/*
 * Declares a generic contract for drawing a transform on a photo editor view. Apply and
 * start-editing return typed saved data; disapply and stop-editing return nothing.
 */
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;

/// <summary>
/// TSavedData comes back from applying, and TEditingSavedData from starting an edit.
/// </summary>
public interface IViewableTransformDrawer<TSavedData, TEditingSavedData>
{
    TSavedData ApplyOnPhotoEditorView(ApplyViewableTransformContext context);

    void DisapplyPhotoEditorView(DisapplyViewableTransformContext context);

    TEditingSavedData StartEditingPhotoEditorView(StartEditingViewableTransformContext context);

    void StopEditingPhotoEditorView(StopEditingViewableTransformContext context);
}
