/*
 * Base for a single viewable transform whose four lifecycle steps on a photo editor view are
 * handed to a drawer. Each step asks GetDrawer for the drawer from the view's drawer factory,
 * passes the caller's context through unchanged and returns what the drawer returns, so the apply
 * result becomes the SavedData of later contexts. The events are re-declared here, and helpers
 * read back this transform's saved data from the view's transforms manager.
 */
using System;
using System.Diagnostics;
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable
{
    public abstract class ViewableTransform<TViewableTransformDrawer> : Transform, IViewableTransform
        where TViewableTransformDrawer : IViewableTransformDrawer
    {
        [DebuggerStepThrough]
        protected abstract TViewableTransformDrawer GetDrawer(IViewableTransformDrawerFactory drawerFactory);

        /// <summary>
        /// Declared with new, so they hide Transform's events of the same name: handlers added
        /// through a Transform-typed reference go to the base events, which the On methods here
        /// never raise.
        /// </summary>
        public new event EventHandler<TransformChangedEventArgs> StartEditingOnPhotoEditorView;
        public new event EventHandler<TransformChangedEventArgs> DidEditOnPhotoEditorView;

        protected ViewableTransform()
        {
            
        }
        
        protected ViewableTransform(IViewableTransform transform) : base(transform)
        {
            
        }

        public virtual object? ApplyOnPhotoEditorView(ApplyViewableTransformContext context)
        {
            var drawer = GetDrawer(context.PhotoEditorView.DrawerFactory());
            var savedData = drawer.ApplyOnPhotoEditorView(context);
            return savedData;
        }

        public virtual void DisapplyPhotoEditorView(DisapplyViewableTransformContext context)
        {
            var drawer = GetDrawer(context.PhotoEditorView.DrawerFactory());
            drawer.DisapplyPhotoEditorView(context);
        }

        public virtual object? StartEditingPhotoEditorView(StartEditingViewableTransformContext context)
        {
            var drawer = GetDrawer(context.PhotoEditorView.DrawerFactory());
            var editingSavedData = drawer.StartEditingPhotoEditorView(context);
            return editingSavedData;
        }

        public virtual void StopEditingPhotoEditorView(StopEditingViewableTransformContext context)
        {
            var drawer = GetDrawer(context.PhotoEditorView.DrawerFactory());
            drawer.StopEditingPhotoEditorView(context);
        }
        
        protected virtual void OnStartEditingOnPhotoEditorView(TransformChangedEventArgs eventArgs)
        {
            StartEditingOnPhotoEditorView?.Invoke(this, eventArgs);
        }

        protected virtual void OnDidEditOnPhotoEditorView(TransformChangedEventArgs eventArgs)
        {
            DidEditOnPhotoEditorView?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Asks the view's transforms manager for the data it keeps for this transform instance.
        /// </summary>
        protected object? GetSavedDataFromPhotoEditorView(IPhotoEditorView photoEditorView)
        {
            var savedData = photoEditorView.TransformsManager()
                .GetSavedData(this);
            return savedData;
        }
        
        /// <summary>
        /// Returns null both when nothing is stored and when the stored data is not a T.
        /// </summary>
        protected T? GetSavedDataFromPhotoEditorView<T>(IPhotoEditorView photoEditorView) where T : class
        {
            var savedData = GetSavedDataFromPhotoEditorView(photoEditorView);
            return savedData as T;
        }
    }

    /// <summary>
    /// Closes the drawer type to IViewableTransformDrawer, so subclasses may return any drawer from
    /// GetDrawer.
    /// </summary>
    public abstract class ViewableTransform : ViewableTransform<IViewableTransformDrawer>
    {
        protected ViewableTransform()
        {
            
        }

        protected ViewableTransform(IViewableTransform transform) : base(transform)
        {
            
        }
    }
}
