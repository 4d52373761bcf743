/*
 * Shows a RotateTransform by setting the PhotoView's Orientation to the transform's degrees, and
 * sets it back to 0 when the transform is removed; editing does nothing here. CropTransformDrawer
 * reads the same Orientation to swap source sides, so a rotation changes how crop rectangles map
 * onto the view.
 */
using Android.Runtime;
using Android.Widget;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers;

public class RotateTransformDrawer
    : ViewableTransformDrawer<PhotoEditorView,
        RotateTransform,
        RotateTransformDrawer.SavedData,
        RotateTransformDrawer.EditingSavedData>
{
    protected override SavedData? ApplyOnPhotoEditorView(ApplyViewableTransformContext<PhotoEditorView, RotateTransform> context)
    {
        context.PhotoEditorView.PhotoView.Orientation = context.Transform.Degrees;
        // Nothing is needed to undo the rotation, so no SavedData is created and null is returned.
        return null;
    }

    protected override void DisapplyPhotoEditorView(DisapplyViewableTransformContext<PhotoEditorView, RotateTransform, SavedData> context)
    {
        context.PhotoEditorView.PhotoView.Orientation = 0;
    }

    protected override EditingSavedData StartEditingPhotoEditorView(StartEditingViewableTransformContext<PhotoEditorView, RotateTransform,
        SavedData> context)
    {
        return new EditingSavedData();
    }

    protected override void StopEditingPhotoEditorView(StopEditingViewableTransformContext<PhotoEditorView, RotateTransform, SavedData, 
        EditingSavedData> context)
    {
    }

    public class SavedData
    {
    }

    public class EditingSavedData
    {
        public Button? Rotate { get; set; }
    }
}
