/*
 * Immutable event payload that pairs the viewable transform an event concerns with the photo
 * editor view manager it happened in; both are set once in the constructor and never changed.
 */
using System;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces
{
    public class ViewableTransformEventArgs : EventArgs
    {
        public IViewableTransform Transform { get; }
        public IPhotoEditorViewManager PhotoEditorViewManager { get; }


        public ViewableTransformEventArgs(IViewableTransform transform,
            IPhotoEditorViewManager photoEditorViewManager)
        {
            Transform = transform;
            PhotoEditorViewManager = photoEditorViewManager;
        }
    }
}
