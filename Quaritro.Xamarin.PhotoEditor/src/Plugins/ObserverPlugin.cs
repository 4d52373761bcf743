/*
 * Base for plugins that react to transforms being pushed or changed on a view. Applying subscribes
 * to both view events, then runs the drawer's apply step and returns its result as saved data.
 * Disapplying unsubscribes and runs the drawer's disapply step. Both handlers do nothing here, so
 * subclasses override whichever they need.
 */
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;

namespace Quaritro.Xamarin.PhotoEditor.Plugins
{
    public abstract class ObserverPlugin : ObserverPlugin<IPluginDelegate, IPluginDrawer>
    {
        
    }

    public abstract class ObserverPlugin<TPluginDelegate> : ObserverPlugin<TPluginDelegate, IPluginDrawer>
        where TPluginDelegate : IPluginDelegate
    {
        
    }

    public abstract class ObserverPlugin<TPluginDelegate, TPluginDrawer> : Plugin<TPluginDelegate, TPluginDrawer>, IObserverPlugin
        where TPluginDelegate : IPluginDelegate
        where TPluginDrawer : IPluginDrawer
    {
        public override object ApplyOnPhotoEditorView(ApplyPluginContext context)
        {
            context.PhotoEditorView.TransformPushed += PhotoEditorViewManagerOnTransformPushed;
            context.PhotoEditorView.TransformChanged += PhotoEditorViewOnTransformChanged;
            // The subscriptions are made before the drawer runs, and the drawer's return value
            // becomes the saved data.
            return GetDrawer(context.PhotoEditorView.PluginDrawersFactory()).ApplyOnPhotoEditorView(context);
        }

        public override void DisapplyOnPhotoEditorView(DisapplyPluginContext context)
        {
            // Removing the same method groups works because delegates built from the same method
            // and instance compare equal.
            context.PhotoEditorView.TransformPushed -= PhotoEditorViewManagerOnTransformPushed;
            context.PhotoEditorView.TransformChanged -= PhotoEditorViewOnTransformChanged;
            GetDrawer(context.PhotoEditorView.PluginDrawersFactory()).DisapplyOnPhotoEditorView(context);
        }

        protected virtual void PhotoEditorViewOnTransformChanged(object sender, TransformChangedEventArgs transformChangedEventArgs)
        {
            // do nothing
        }
        
        protected virtual void PhotoEditorViewManagerOnTransformPushed(object sender, TransformPushedEventArgs transformEventArgs)
        {
            // do nothing
        }


    }

}
