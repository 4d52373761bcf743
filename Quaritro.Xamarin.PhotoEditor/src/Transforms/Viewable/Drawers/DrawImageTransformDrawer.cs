/*
 * Shows a DrawImageTransform as a movable ImageEntity on the editor's MotionView and keeps the two
 * in sync. Applying builds the entity from the transform's bitmap, angle and normalized rectangle.
 * It hooks the entity's Change event to copy edits back into the transform, and listens for
 * selection to tell the transform's Delegate it was touched. The entity id from AddEntity and the
 * selection handler are kept in SavedData, which the other three methods use to find, edit or
 * remove the entity.
 */
using System.Drawing;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;
using Quaritro.Xamarin.PhotoEditor.Widgets;
using Quaritro.Xamarin.PhotoEditor.Widgets.entity;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers;

public class DrawImageTransformDrawer
    : ViewableTransformDrawer<PhotoEditorView,
        DrawImageTransform,
        DrawImageTransformDrawer.SavedData,
        DrawImageTransformDrawer.EditingSavedData>
{
    protected override SavedData ApplyOnPhotoEditorView(ApplyViewableTransformContext<PhotoEditorView, DrawImageTransform> context)
    {
        var photoEditorView = context.PhotoEditorView;
        var transform = context.Transform;
        var rect = transform.NormalizedRectangleF;
        var angle = transform.Angle;
        var bitmap = transform.ImageToDraw.ToAndroidBitmap();


        var savedData = new SavedData();
        var motionView = context.PhotoEditorView.MotionView;
        var newMotionEntity = new ImageEntity(bitmap)
        {
            Angle = context.Transform.Angle,
            NormalizedRectangleF = context.Transform.NormalizedRectangleF
        };

        void OnChanged(object? sender, MotionEntityUpdateEventArgs args) 
        {
            // Events that carry no rectangle reset the transform's rectangle to RectangleF.Empty,
            // while the angle is always taken from the event.
            var renderTextEntityUpdateEventArgs = args as RectFMotionEntityUpdateEventArgs;
            transform.Angle = args.Angle;
            transform.NormalizedRectangleF = renderTextEntityUpdateEventArgs?.RectangleF ?? RectangleF.Empty;
        }

        newMotionEntity.Change += OnChanged;

        void onEntitySelected(object? sender, EntityEventArgs args)
        {
            // The handler is attached to the whole MotionView, so the id check limits the
            // notification to this drawer's entity.
            if (args.Entity.Id == newMotionEntity.Id)
            {
                transform.Delegate?.DidDrawerGetTouch(transform);
            }
        }

        // The assignment stores the handler and subscribes that same delegate, so
        // DisapplyPhotoEditorView can later remove it.
        motionView.EntitySelected += savedData.EntitySelected = onEntitySelected;

        savedData.MotionViewId = motionView.AddEntity(newMotionEntity);

        // Redraws so the new entity appears right away.
        motionView.Invalidate();

        return savedData;
    }

    protected override void DisapplyPhotoEditorView(DisapplyViewableTransformContext<PhotoEditorView, DrawImageTransform, SavedData> context)
    {
        var photoEditorView = context.PhotoEditorView;
        var motionView = photoEditorView.MotionView;
        motionView.RemoveEntity(context.SavedData.MotionViewId);
        motionView.EntitySelected -= context.SavedData.EntitySelected;
        var transform = context.Transform;

    }

    protected override EditingSavedData StartEditingPhotoEditorView(StartEditingViewableTransformContext<PhotoEditorView, DrawImageTransform, SavedData> context)
    {
        var editingSavedData = new EditingSavedData();
        var motionView = context.PhotoEditorView.MotionView;
        // Enabling the MotionView and marking the entity editable lets the user move it;
        // StopEditingPhotoEditorView reverses both.
        motionView.Enabled = true;
        var motionEntity = motionView.FindEntityById(context.SavedData.MotionViewId);
        motionEntity.Editable = true;
        motionView.SelectEntity(motionEntity, true);

        return editingSavedData;
    }

    protected override void StopEditingPhotoEditorView(StopEditingViewableTransformContext<PhotoEditorView, DrawImageTransform, SavedData, EditingSavedData> context)
    {
        var photoEditorView = context.PhotoEditorView;
        var motionView = photoEditorView.MotionView;
        motionView.Enabled = false;
        var motionEntity = motionView.FindEntityById(context.SavedData.MotionViewId);
        motionEntity.Editable = false;
    }

    /// <summary>
    /// MotionViewId is filled in by ApplyOnPhotoEditorView before the other methods read it.
    /// </summary>
    public class SavedData
    {
        public EventHandler<EntityEventArgs>? EntitySelected;
        public string MotionViewId { get; set; } = default!;
    }

    public class EditingSavedData
    {
    }
}
