/*
 * Draws a color overlay transform as a plain Android view that fills the editor's overlay layer,
 * and while editing adds a button that recolors it. Apply returns the overlay view in SavedData so
 * Disapply can remove exactly that view, and StartEditing returns the button in EditingSavedData
 * so StopEditing can remove it. StartEditing must follow Apply, since the button's handler reaches
 * the overlay through context.SavedData.
 */
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers
{
    public class ColorTransformDrawer :
        ViewableTransformDrawer<PhotoEditorView, ColorOverlayTransform, ColorTransformDrawer.SavedData,
            ColorTransformDrawer.EditingSavedData>
    {
        protected override SavedData ApplyOnPhotoEditorView(
            ApplyViewableTransformContext<PhotoEditorView, ColorOverlayTransform> context)
        {
            var photoEditorView =  (context.PhotoEditorView);
            var colorOverlayView = new Android.Views.View(photoEditorView.Context);
            // Transform.Color holds the hex text written in the click handler below, and ToColor
            // turns it back into a platform color.
            colorOverlayView.SetBackgroundColor(context.Transform.Color.ToColor());
            // -1 is MATCH_PARENT in both directions, so the overlay covers the whole overlay
            // layer.
            colorOverlayView.LayoutParameters = new Android.Widget.RelativeLayout.LayoutParams(-1, -1);
            photoEditorView.OverlaysView.AddView(colorOverlayView);

            return new SavedData() {ColorOverlayView = colorOverlayView};
        }

        protected override void DisapplyPhotoEditorView(
            DisapplyViewableTransformContext<PhotoEditorView, ColorOverlayTransform, SavedData> context)
        {
            context.PhotoEditorView.OverlaysView.RemoveView(context.SavedData.ColorOverlayView);
        }

        protected override EditingSavedData StartEditingPhotoEditorView(StartEditingViewableTransformContext<PhotoEditorView, ColorOverlayTransform, ColorTransformDrawer.SavedData> context)
        {
            var photoEditorView = (context.PhotoEditorView);
            var changeColorButton = new Android.Widget.Button(photoEditorView.Context)
            {
                Text = "Change Color",
                LayoutParameters = new Android.Widget.RelativeLayout.LayoutParams(-2, -2)
            };
            changeColorButton.Click += (sender, e) =>
            {
                var random = new System.Random();
                // Red, green and blue fall in 0..254 and alpha in 1..255, so the overlay never
                // becomes fully transparent; for example, alpha 1 gives an almost invisible tint.
                var color = new Android.Graphics.Color(random.Next(255), random.Next(255), random.Next(255),
                    random.Next(1, 256));
                // Both the transform and the live overlay are updated, so the stored color matches
                // what is shown.
                context.Transform.Color = color.ToHex();
                context.SavedData.ColorOverlayView.SetBackgroundColor(color);
            };
            photoEditorView.OverlaysView.AddView(changeColorButton);

            return new EditingSavedData() {ChangeColorButton = changeColorButton};
        }
        
        protected override void StopEditingPhotoEditorView(
            StopEditingViewableTransformContext<PhotoEditorView, ColorOverlayTransform, SavedData, EditingSavedData> context)
        {
            context.PhotoEditorView.OverlaysView.RemoveView(context.EditingSavedData.ChangeColorButton);
        }
        
        public class SavedData
        {
            public Android.Views.View ColorOverlayView { get; set; }
        }

        public class EditingSavedData
        {
            public Android.Widget.Button ChangeColorButton { get; set; }
        }
    }
}
