using System;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Helpers
{
    /// <summary>
    ///     Photo editor image filter extensions class.
    /// </summary>
    public static class PhotoEditorImageFiltersExtension
    {
        /// <summary>
        ///     Add <see cref="ImageFilterTransform" /> support to <see cref="IPhotoEditorView" />.
        /// </summary>
        /// <param name="photoEditorView">PhotoEditorView</param>
        /// <param name="imageFilterTransformDrawer">Drawer instance</param>
        public static IPhotoEditorView AddImageFilters(this IPhotoEditorView photoEditorView,
            IViewableTransformDrawer imageFilterTransformDrawer)
        {
            if (photoEditorView is not IPhotoEditorViewInternalImplementation photoEditorViewInternalImplementation)
            {
                throw new ArgumentException(nameof(photoEditorView));
            }

            photoEditorViewInternalImplementation.DrawerFactory.RegisterDrawer<ImageFilterTransform>(imageFilterTransformDrawer);

            return photoEditorView;
        }

        /// <summary>
        ///     Check if <see cref="ImageFilterTransform" /> support is already register into
        ///     <see cref="IPhotoEditorView" />.
        /// </summary>
        /// <param name="photoEditorView">PhotoEditorView</param>
        public static bool IsAlreadyRegistered(this IPhotoEditorView photoEditorView)
        {
            if (photoEditorView is not IPhotoEditorViewInternalImplementation photoEditorViewInternalImplementation)
            {
                throw new ArgumentException(nameof(photoEditorView));
            }

            return photoEditorViewInternalImplementation.DrawerFactory.IsAlreadyRegistered<ImageFilterTransform>();
        }

        /// <summary>
        ///     Add <see cref="ImageFilterTransform" /> support to <see cref="IPhotoEditor" />.
        /// </summary>
        /// <param name="photoEditor">PhotoEditor</param>
        /// <param name="imageFilterTransformDrawer">Drawer instance</param>
        public static IPhotoEditor AddImageFilters(this IPhotoEditor photoEditor,
            IViewableTransformDrawer imageFilterTransformDrawer)
        {
            photoEditor.DrawersFactory.RegisterDrawer<ImageFilterTransform>(imageFilterTransformDrawer);
            
            return photoEditor;
        }

        /// <summary>
        ///     Check if <see cref="ImageFilterTransform" /> support is already register into <see cref="IPhotoEditor" />.
        /// </summary>
        /// <param name="photoEditor">PhotoEditor</param>
        public static bool IsAlreadyRegistered(this IPhotoEditor photoEditor)
        {
            return photoEditor.DrawersFactory.IsAlreadyRegistered<ImageFilterTransform>();
        }
    }
}
