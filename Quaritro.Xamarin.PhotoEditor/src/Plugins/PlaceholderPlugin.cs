/*
 * Shows a placeholder drawer while a view has no image and hides it once an image is set. Apply
 * runs the observer setup, then subscribes a handler to ImageSourceChanged and returns the drawer
 * data together with that handler. Disapply reads the handler back to unsubscribe it before the
 * base teardown.
 */
using System;
using Quaritro.Xamarin.PhotoEditor.Events;
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Plugins
{
    public class PlaceholderPlugin : ObserverPlugin<IPlaceholderPluginDelegate<object>, IPlaceHolderPluginDrawer>, IPlaceHolderPlugin
    {
        public override object ApplyOnPhotoEditorView(ApplyPluginContext context)
        {
            var drawerData = base.ApplyOnPhotoEditorView(context);


            // The handler captures drawerData. Delegate must be set before any image change
            // arrives, because it is asked on every change; when it declines, the drawer is left
            // untouched.
            EventHandler<ImageSourceChangedEventArgs> del = (sender, e) =>
            {
                IPhotoEditorView photoEditorView = e.PhotoEditorView;
                PluginContext pluginContext = new PluginContext()
                {
                    PhotoEditorView = photoEditorView,
                    Plugin = this
                };
                if (Delegate.CanApplyPlugin(pluginContext))
                {
                    if (e.NewImageSource == null)
                    {
                        GetDrawer(photoEditorView.PluginDrawersFactory()).Show(pluginContext, drawerData);

                    }
                    else
                    {
                        GetDrawer(photoEditorView.PluginDrawersFactory()).Hide(pluginContext, drawerData);
                    }
                }
            };
            context.PhotoEditorView.ImageSourceChanged += del;
            // The handler has to be returned because a lambda cannot be rebuilt as an equal
            // delegate later, so this exact instance is the only way to unsubscribe it.
            return (drawerData, del);
        }

        public override void DisapplyOnPhotoEditorView(DisapplyPluginContext context)
        {
            // SavedData must be the tuple returned by apply; any other value fails this unboxing
            // cast.
            var d = ((object, EventHandler<ImageSourceChangedEventArgs>))context.SavedData;
            context.PhotoEditorView.ImageSourceChanged -= d.Item2;
            base.DisapplyOnPhotoEditorView(context);
        }

        protected override IPlaceHolderPluginDrawer GetDrawer(IPluginDrawerFactory drawerFactory)
        {
            return (IPlaceHolderPluginDrawer)drawerFactory.PlaceholderDrawer;
        }
    }
}
