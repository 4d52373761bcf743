/*
 * Shows a placeholder view over a PhotoEditorView until its image has loaded:
 * ApplyOnPhotoEditorView adds the delegate's placeholder when no image is loaded yet and removes
 * it on each ImageLoaded event. The returned SavedData keeps the placeholder and an action that
 * unhooks that handler, which DisapplyOnPhotoEditorView runs before taking the placeholder off;
 * Show and Hide add and remove the same view.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces;
using Android.Views;
using System;

namespace Quaritro.Xamarin.PhotoEditor.Plugins.Drawers
{
    public class PlaceHolderPluginDrawer : PlaceholderPluginDrawer<PhotoEditorView, PlaceholderPlugin, PlaceHolderPluginDrawer.SavedData>, IPlaceHolderPluginDrawer
    {
        protected override object ApplyOnPhotoEditorView(ApplyPluginContext<PhotoEditorView, PlaceholderPlugin> context)
        {
            var d = context.Plugin.Delegate;
            var pluginContext = new PluginContext()
            {
                PhotoEditorView = context.PhotoEditorView,
                Plugin = context.Plugin
            };
            var photoEditorView = context.PhotoEditorView;

            var placeHolder= d.GetPlaceHolder(pluginContext) as View;
            Action detachImageLoaded = null;

            if (d.CanApplyPlugin(pluginContext))
            {
                // A local function gives the handler a name, so the detach action below can
                // unsubscribe the exact delegate that was added.
                void OnImageLoaded(object sender, object args)
                {
                    (photoEditorView as ViewGroup).RemoveView(placeHolder);
                }
                photoEditorView.PhotoView.ImageLoaded += OnImageLoaded;
                detachImageLoaded = () => photoEditorView.PhotoView.ImageLoaded -= OnImageLoaded;

                // Example: when the plugin is applied after the image has loaded, Apply adds no
                // placeholder; only Show can add it.
                if (photoEditorView.PhotoView.IsImageLoaded == false)
                {
                    (photoEditorView as ViewGroup).AddView(placeHolder);
                }
            }
            
            return new SavedData()
            {
                PlaceHolderView = placeHolder,
                DetachImageLoaded = detachImageLoaded
            };
        }

        protected override void DisapplyOnPhotoEditorView(DisapplyPluginContext<PhotoEditorView, PlaceholderPlugin, SavedData> context)
        {
            var d = context.Plugin.Delegate;
            var pluginContext = new PluginContext()
            {
                PhotoEditorView = context.PhotoEditorView,
                Plugin = context.Plugin
            };
            var photoEditorView = context.PhotoEditorView;
            var placeHolderView = context.SavedData.PlaceHolderView;
            // Clearing it after the call makes a repeated Disapply skip the unsubscribe.
            context.SavedData.DetachImageLoaded?.Invoke();
            context.SavedData.DetachImageLoaded = null;
            if (d.CanApplyPlugin(pluginContext))
            {
                (photoEditorView as ViewGroup).RemoveView(placeHolderView);
            }
        }

        protected override void Show(PluginContext<PhotoEditorView, PlaceholderPlugin> context, object savedDataObject)
        {
            var placeHolderView = (savedDataObject as SavedData).PlaceHolderView;
            (context.PhotoEditorView as ViewGroup).AddView(placeHolderView);
        }

        protected override void Hide(PluginContext<PhotoEditorView, PlaceholderPlugin> context,  object savedDataObject)
        {
            var placeHolderView = (savedDataObject as SavedData).PlaceHolderView;
            (context.PhotoEditorView as ViewGroup).RemoveView(placeHolderView);
        }

        public class SavedData
        {
            public View PlaceHolderView { get; set; }
            /// <summary>
            /// Null when CanApplyPlugin returned false at apply time, since no handler was attached
            /// then.
            /// </summary>
            public Action DetachImageLoaded { get; set; }
        }
    }
}
