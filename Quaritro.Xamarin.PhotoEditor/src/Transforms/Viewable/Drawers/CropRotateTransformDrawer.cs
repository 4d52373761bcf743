/*
 * Drawer for the layout transform that leaves the photo editor view untouched in every phase:
 * Apply and StartEditing return fresh empty SavedData and EditingSavedData objects, and the
 * Disapply and StopEditing steps do nothing.
 */
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers
{
    public class CropRotateTransformDrawer :
        ViewableTransformDrawer<PhotoEditorView, LayoutTransform, CropRotateTransformDrawer.SavedData,
            CropRotateTransformDrawer.EditingSavedData>
    {
        protected override SavedData ApplyOnPhotoEditorView(
            ApplyViewableTransformContext<PhotoEditorView, LayoutTransform> context)
        {
            // A non-null but empty object is returned, so later phases receive an instance rather
            // than null.
            return new SavedData();
        }

        protected override void DisapplyPhotoEditorView(
            DisapplyViewableTransformContext<PhotoEditorView, LayoutTransform, SavedData> context)
        {
        }

        protected override EditingSavedData StartEditingPhotoEditorView(
            StartEditingViewableTransformContext<PhotoEditorView, LayoutTransform, SavedData> context)
        {
            return new EditingSavedData();
        }

        protected override void StopEditingPhotoEditorView(
            StopEditingViewableTransformContext<PhotoEditorView, LayoutTransform, SavedData, EditingSavedData> context)
        {
        }
        
        /// <summary>
        /// Holds no state and serves only to fill the drawer's type parameters.
        /// </summary>
        public class SavedData
        {
            public SavedData()
            {
            }
        }

        public class EditingSavedData
        {
            public EditingSavedData()
            {
            }
        }
    }
}
