/*
 * Pairs one viewable transform with the opaque data it returned when last applied, and forwards
 * apply, disapply and editing calls to that transform on a given photo editor view. Each call
 * builds a fresh context carrying the view and the transform, plus the stored SavedData for every
 * call except Apply. Apply overwrites SavedData with whatever the transform returns, so Disapply
 * and StartEditing see the result of the latest Apply. StartEditing returns separate editing data
 * that the caller must keep and hand back to StopEditing.
 */
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Entry;

public class ViewableTransformEntry : IViewableTransformEntry<IViewableTransform>
{
    public IViewableTransform Transform { get; set; }
    public object? SavedData { get; set; }

    public ViewableTransformEntry(IViewableTransform transform)
    {
        this.Transform = transform;
    }
    
    /// <summary>
    /// Supplies SavedData up front, so Disapply or StartEditing can run on this entry without
    /// calling Apply first.
    /// </summary>
    public ViewableTransformEntry(IViewableTransform transform, object? savedData)
    {
        this.Transform = transform;
        SavedData = savedData;
    }

    public object? Apply(IPhotoEditorView photoEditorView)
    {
        var savedData = this.Transform.ApplyOnPhotoEditorView(new ApplyViewableTransformContext()
        {
            PhotoEditorView = photoEditorView,
            Transform = this.Transform
        });
        // Stored even when null, replacing any data from an earlier Apply or from the constructor.
        SavedData = savedData;
        return SavedData;
    }

    public void Disapply(IPhotoEditorView photoEditorView)
    {
        this.Transform.DisapplyPhotoEditorView(new DisapplyViewableTransformContext()
        {
            PhotoEditorView = photoEditorView,
            Transform = this.Transform,
            SavedData = SavedData
        });
    }

    public object StartEditing(IPhotoEditorView photoEditorView)
    {
        return this.Transform.StartEditingPhotoEditorView(new StartEditingViewableTransformContext()
        {
            PhotoEditorView = photoEditorView,
            Transform = this.Transform,
            SavedData = SavedData
        });
    }

    public void StopEditing(IPhotoEditorView photoEditorView, object editingTransformSavedData)
    {
        this.Transform.StopEditingPhotoEditorView(new StopEditingViewableTransformContext()
        {
            PhotoEditorView = photoEditorView,
            Transform = this.Transform,
            EditingSavedData = editingTransformSavedData,
            SavedData = SavedData
        });
    }
}
