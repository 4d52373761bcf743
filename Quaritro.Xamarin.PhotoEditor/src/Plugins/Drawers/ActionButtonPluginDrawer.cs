/*
 * Draws an action button plugin on a PhotoEditorView: the delegate supplies a placeholder view,
 * clicks on the photo are forwarded to the plugin's Click, and each image load puts the
 * placeholder back on the editor view. ApplyOnPhotoEditorView wires these handlers and returns a
 * SavedData holding them and the placeholder; DisapplyOnPhotoEditorView, Show and Hide later
 * receive that object and use it to unhook the handlers or to add and remove the placeholder.
 */
using System;
using Android.Views;
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Plugins.Drawers
{
    public class ActionButtonPluginDrawer: ActionButtonPluginDrawer<PhotoEditorView, ActionButtonPlugin, ActionButtonPluginDrawer.SavedData>, IActionPlaceHolderPluginDrawer
    {
        protected override object ApplyOnPhotoEditorView(ApplyPluginContext<PhotoEditorView, ActionButtonPlugin> context)
        {
            var photoEditorView = context.PhotoEditorView;

            var d = context.Plugin.Delegate;
            var pluginContext = new PluginContext()
            {
                PhotoEditorView = photoEditorView,
                Plugin = context.Plugin
            };
            // Each click of the photo raises the plugin's ClickEvent with this editor view and
            // plugin, whatever the click's own arguments.
            EventHandler click = (sender, args) =>
            {
                context.Plugin.Click(new ActionButtonPluginEventArgs()
                {
                    PhotoEditorView = photoEditorView,
                    Plugin = context.Plugin
                });
            };


            // The placeholder is not added here; it first appears when an image load fires or Show
            // runs.
            var placeHolder = d.GetActionPlaceHolder(pluginContext) as View;

            SavedData savedData = null;
            // Removing before adding puts the placeholder last among the editor view's children
            // and avoids adding it twice. savedData is captured as a variable, so loads that fire
            // after Apply returns see the object assigned at the return.
            EventHandler imageChanged = (sender, args) =>
            {
                (photoEditorView as ViewGroup).RemoveView(placeHolder);
                try
                {
                    (photoEditorView as ViewGroup).AddView(placeHolder);

                }
                catch (Exception)
                {
                    // If AddView throws, the delegate is asked for a fresh placeholder; the
                    // captured placeHolder and the SavedData are both updated, so later loads,
                    // Show, Hide and Disapply act on the new view.
                    placeHolder = d?.GetActionPlaceHolder(pluginContext) as View;
                    if (placeHolder != null)
                    {
                        (photoEditorView as ViewGroup).AddView(placeHolder);
                        if (savedData != null)
                            savedData.PlaceHolderView = placeHolder;
                    }
                }
            };

            if (photoEditorView.PhotoView.IsImageLoaded == false)
            {
                (photoEditorView as ViewGroup).RemoveView(placeHolder);
            }

            if (d.CanApplyPlugin(pluginContext))
            {
                photoEditorView.PhotoView.Click += click;
                photoEditorView.PhotoView.ImageLoaded += imageChanged;
            }

            return savedData = new SavedData()
            {
                Click = click,
                PlaceHolderView = placeHolder,
                ImageLoaded = imageChanged
            };
        }

        protected override void DisapplyOnPhotoEditorView(DisapplyPluginContext<PhotoEditorView, ActionButtonPlugin, SavedData> context)
        {
            var d = context.Plugin.Delegate;
            var pluginContext = new PluginContext()
            {
                PhotoEditorView = context.PhotoEditorView,
                Plugin = context.Plugin
            };
            var photoEditorView = context.PhotoEditorView;
            var placeHolderView = context.SavedData.PlaceHolderView;

            // Unhooking happens under the same delegate check that guarded subscribing in
            // ApplyOnPhotoEditorView.
            if (d.CanApplyPlugin(pluginContext))
            {
                (photoEditorView as ViewGroup).RemoveView(placeHolderView);
                context.PhotoEditorView.PhotoView.Click -= context.SavedData.Click;
                context.PhotoEditorView.PhotoView.ImageLoaded -= context.SavedData.ImageLoaded;
            }
        }

        /// <summary>
        /// Removing first keeps Show from adding the view twice when it is already shown.
        /// </summary>
        protected override void Show(PluginContext<PhotoEditorView, ActionButtonPlugin> context, object savedDataObject)
        {
            var placeHolderView = (savedDataObject as SavedData).PlaceHolderView;
            (context.PhotoEditorView as ViewGroup).RemoveView(placeHolderView);
            (context.PhotoEditorView as ViewGroup).AddView(placeHolderView);
        }

        protected override void Hide(PluginContext<PhotoEditorView, ActionButtonPlugin> context, object savedDataObject)
        {
            var placeHolderView = (savedDataObject as SavedData).PlaceHolderView;
            (context.PhotoEditorView as ViewGroup).RemoveView(placeHolderView);
        }

        public class SavedData
        {
            public EventHandler Click { get; set; }
            public EventHandler ImageLoaded { get; set; }
            public View PlaceHolderView { get; set; }
        }

    }
}
