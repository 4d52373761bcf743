/*
 * Raises FirstPhotoEditorViewSelected for each layout transform it finds, carrying the editor view
 * the layout gives for its first sub-transform. On apply it runs the drawer's apply step, checks
 * each transform already on the view and subscribes to TransformPushed so later transforms are
 * checked as they arrive. Removal only unsubscribes that handler. Handlers should be attached to
 * the event before apply, because existing transforms are reported during it.
 */
using System;
using System.Linq;
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers;
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Visitor;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;

namespace Quaritro.Xamarin.PhotoEditor.Plugins
{
    public class FirstPhotoEditorViewLayoutTransformPlugin : Plugin<IPluginDelegate, IPluginDrawer>
    {
        public event EventHandler<FirstPhotoEditorViewLayoutTransformPluginEventArgs> FirstPhotoEditorViewSelected;
        public override object ApplyOnPhotoEditorView(ApplyPluginContext context)
        {
            var x = base.ApplyOnPhotoEditorView(context);
            context.PhotoEditorView.TransformPushed += PhotoEditorViewManagerOnTransformPushed;
            foreach (var transform in context.PhotoEditorView.Transforms)
            {
                ApplyPluginOnTransform(transform, context.PhotoEditorView);
            }

            return x;
        }

        private void ApplyPluginOnTransform(Transforms.Viewable.Interfaces.IViewableTransform transform, IPhotoEditorView photoEditorView)
        {

            // The visitor calls VisitTransform for the transforms it reaches from this one. Only
            // LayoutTransform instances raise the event; other transforms are passed over.
            transform.Accept(new ActionTransfromVisitor()
            {
                VisitTransform = t =>
                {
                    if (t is LayoutTransform ttt)
                    {
                        // FirstOrDefault passes null when the layout has no sub-transforms, so the
                        // view returned in that case is up to
                        // GetImageOverlayTransformPhotoEditorView.
                        var editorView = ttt.GetImageOverlayTransformPhotoEditorView(photoEditorView, ttt.SubTransforms.FirstOrDefault());
                        OnFirstPhotoEditorViewSelected(new FirstPhotoEditorViewLayoutTransformPluginEventArgs()
                        {
                            FirstPhotoEditorView = editorView,
                            Plugin = this
                        });
                    }
                }
            });
            
            
        }

        public override void DisapplyOnPhotoEditorView(DisapplyPluginContext context)
        {
            context.PhotoEditorView.TransformPushed -= PhotoEditorViewManagerOnTransformPushed;
        }

        protected void PhotoEditorViewManagerOnTransformPushed(object sender, Events.TransformPushedEventArgs e)
        {
            ApplyPluginOnTransform(e.Transform, e.PhotoEditorView);
        }

        protected override IPluginDrawer GetDrawer(IPluginDrawerFactory drawerFactory)
        {
            // A new SimplePluginDrawer is created on every call, and the view's factory is not
            // consulted, so separate calls get separate instances.
            return new SimplePluginDrawer();
        }

        protected virtual void OnFirstPhotoEditorViewSelected(FirstPhotoEditorViewLayoutTransformPluginEventArgs e)
        {
            FirstPhotoEditorViewSelected?.Invoke(this, e);
        }

    }

    public class FirstPhotoEditorViewLayoutTransformPluginEventArgs : EventArgs
    {
        public FirstPhotoEditorViewLayoutTransformPlugin Plugin { get; set; }
        public IPhotoEditorView FirstPhotoEditorView { get; set; }

    }



}
