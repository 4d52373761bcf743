/*
 * Subclasses implement the four protected typed steps, and the public untyped steps build the
 * matching typed context and pass its result back as object. The object Apply returns is what a
 * caller must hand back as SavedData to Disapply and StartEditing. StartEditing's result goes back
 * as EditingSavedData to StopEditing.
 */
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers;

/// <summary>
/// Base of the typed drawers. The untyped calls of <see cref="IViewableTransformDrawer"/> cast their
/// context with 'as' into the drawer's types and hand it to the typed overloads, so a mismatched
/// view, transform or saved data reaches them as null.
/// </summary>
public abstract class ViewableTransformDrawer<TPhotoEditorView, TTransform, TSavedData, TEditingSavedData> : IViewableTransformDrawer
    where TPhotoEditorView : class, IPhotoEditorView
    where TTransform : class, IViewableTransform
    where TSavedData : class
    where TEditingSavedData : class
{
    protected abstract TSavedData ApplyOnPhotoEditorView(ApplyViewableTransformContext<TPhotoEditorView, TTransform> context);

    protected abstract void DisapplyPhotoEditorView(DisapplyViewableTransformContext<TPhotoEditorView, TTransform, TSavedData> context);

    /// <summary>
    /// Runs on a transform already applied, so it gets that application's saved data; its own
    /// result reaches only StopEditing.
    /// </summary>
    protected abstract TEditingSavedData StartEditingPhotoEditorView(StartEditingViewableTransformContext<TPhotoEditorView, TTransform, TSavedData> context);

    protected abstract void StopEditingPhotoEditorView(StopEditingViewableTransformContext<TPhotoEditorView, TTransform, TSavedData, TEditingSavedData> context);

    /// <summary>
    /// The apply context carries only the view and the transform, since no saved data exists yet.
    /// </summary>
    public object ApplyOnPhotoEditorView(ApplyViewableTransformContext context)
    {
        return ApplyOnPhotoEditorView(new ApplyViewableTransformContext<TPhotoEditorView, TTransform>
        {
            PhotoEditorView = context.PhotoEditorView as TPhotoEditorView,
            Transform = context.Transform as TTransform
        });
    }

    public void DisapplyPhotoEditorView(DisapplyViewableTransformContext context)
    {
        DisapplyPhotoEditorView(new DisapplyViewableTransformContext<TPhotoEditorView, TTransform, TSavedData>
        {
            PhotoEditorView = context.PhotoEditorView as TPhotoEditorView,
            Transform = context.Transform as TTransform,
            SavedData = context.SavedData as TSavedData
        });
    }

    public object StartEditingPhotoEditorView(StartEditingViewableTransformContext context)
    {
        return StartEditingPhotoEditorView(new StartEditingViewableTransformContext<TPhotoEditorView, TTransform, TSavedData>
        {
            PhotoEditorView = context.PhotoEditorView as TPhotoEditorView,
            Transform = context.Transform as TTransform,
            SavedData = context.SavedData as TSavedData
        });
    }

    /// <summary>
    /// Stop is the only step given both kinds of saved data.
    /// </summary>
    public void StopEditingPhotoEditorView(StopEditingViewableTransformContext context)
    {
        StopEditingPhotoEditorView(new StopEditingViewableTransformContext<TPhotoEditorView, TTransform, TSavedData, TEditingSavedData>
        {
            PhotoEditorView = context.PhotoEditorView as TPhotoEditorView,
            Transform = context.Transform as TTransform,
            SavedData = context.SavedData as TSavedData,
            EditingSavedData = context.EditingSavedData as TEditingSavedData
        });
    }
}
