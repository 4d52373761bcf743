/*
 * Shows a DrawTextTransform as a TextEntity on the editor's MotionView and keeps the two in sync
 * in both directions. Applying places an entity built from the transform's text, font size, angle
 * and color. The entity's Change event copies user moves and edits back into the transform, and
 * selecting the entity is reported to the transform's Delegate. While editing, the transform's
 * TextChanged event pushes new text and color into the entity. Handlers and the entity id are kept
 * in SavedData and EditingSavedData so the matching teardown methods can detach them.
 */
using Android.Graphics;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;
using Quaritro.Xamarin.PhotoEditor.Widgets;
using Quaritro.Xamarin.PhotoEditor.Widgets.entity;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers;

public class DrawTextTransformDrawer
    : ViewableTransformDrawer<PhotoEditorView,
        DrawTextTransform,
        DrawTextTransformDrawer.SavedData,
        DrawTextTransformDrawer.EditingSavedData>
{
    protected override SavedData ApplyOnPhotoEditorView(ApplyViewableTransformContext<PhotoEditorView, DrawTextTransform> context)
    {
        var photoEditorView = context.PhotoEditorView;
        var transform = context.Transform;
        var angle = transform.Angle;

        var savedData = new SavedData();
        var motionView = context.PhotoEditorView.MotionView;
        // Color.ToArgb packs the color into one ARGB integer, which the Android Color constructor
        // takes, so alpha is carried over.
        var newMotionEntity = new TextEntity
        {
            Text = transform.Text,
            FontSize = transform.FontSize,
            Angle = angle,
            Color = new Color(transform.Color.ToArgb()),
            TopLeft = context.Transform.Center.ToAndroidPointF(),
        };

        void OnChanged(object? sender, MotionEntityUpdateEventArgs args)
        {
            var renderTextEntityUpdateEventArgs = args as PointFMotionEntityUpdateEventArgs;
            // Angle, position, font size and text are all copied from the event on every change.
            transform.Angle = args.Angle;
            transform.Center = renderTextEntityUpdateEventArgs?.PointF ?? default;
            transform.FontSize = renderTextEntityUpdateEventArgs.FontSize;
            transform.Text = renderTextEntityUpdateEventArgs.Text;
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

        // Stores the handler and subscribes that same delegate, so DisapplyPhotoEditorView can
        // remove it.
        motionView.EntitySelected += savedData.EntitySelected = onEntitySelected;

        savedData.MotionViewId = motionView.AddEntity(newMotionEntity);

        motionView.Invalidate();

        return savedData;
    }

    protected override void DisapplyPhotoEditorView(DisapplyViewableTransformContext<PhotoEditorView, DrawTextTransform,
        SavedData> context)
    {
        var photoEditorView = context.PhotoEditorView;
        var motionView = photoEditorView.MotionView;
        motionView.RemoveEntity(context.SavedData.MotionViewId);
        motionView.EntitySelected -= context.SavedData.EntitySelected;
    }

    protected override EditingSavedData StartEditingPhotoEditorView(
        StartEditingViewableTransformContext<PhotoEditorView, DrawTextTransform, SavedData> context)
    {
        var photoEditorView = context.PhotoEditorView;
        var motionView = photoEditorView.MotionView;
        motionView.Enabled = true;
        var motionEntity = motionView.FindEntityById(context.SavedData.MotionViewId);
        motionEntity.Editable = true;
        motionView.SelectEntity(motionEntity, true);

        // Updates the entity found and selected above instead of looking it up again, then redraws
        // so the new text and color show.
        void OnTextChanged(object? sender, TransformChangedEventArgs args)
        {
            var textMotionEntity = motionEntity as TextEntity;
            textMotionEntity!.Text = context.Transform.Text;
            textMotionEntity.Color = new Color(context.Transform.Color.ToArgb());
            motionView.Invalidate();
        }

        context.Transform.TextChanged += OnTextChanged;

        // Stored so StopEditingPhotoEditorView removes this exact delegate from TextChanged.
        var newSavedData = new EditingSavedData
        {
            TextChange = OnTextChanged,
        };


        return newSavedData;
    }

    protected override void StopEditingPhotoEditorView(StopEditingViewableTransformContext<PhotoEditorView, DrawTextTransform,
        SavedData, EditingSavedData> context)
    {
        var photoEditorView = context.PhotoEditorView;
        var motionView = photoEditorView.MotionView;
        // Reverses StartEditingPhotoEditorView: the MotionView and the entity stop taking edits.
        motionView.Enabled = false;
        var motionEntity = motionView.FindEntityById(context.SavedData.MotionViewId);
        motionEntity.Editable = false;

        // Unsusbscribe transform text changed here
        context.Transform.TextChanged -= context.EditingSavedData.TextChange;
    }

    public class SavedData
    {
        public EventHandler<EntityEventArgs>? EntitySelected;
        public string MotionViewId { get; set; } = default!;
    }

    public class EditingSavedData
    {
        public EventHandler<TransformChangedEventArgs>? TextChange { get; set; }
    }
}
