/*
 * Defines the plugin base classes and a wrapper that spreads a plugin into nested editor views.
 * Plugin<TPluginDelegate> holds the delegate and derives Title and Description from the runtime
 * type. Plugin<TPluginDelegate, TPluginDrawer> forwards apply and disapply to a drawer that each
 * subclass picks from the view's drawer factory. RecursivePlugin adds its wrapped plugin to a view
 * and to nested views exposed by recursive transforms, both at apply time and as transforms are
 * pushed later.
 */
using System;
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;
using Quaritro.Xamarin.PhotoEditor.Plugins.Entry;
using Quaritro.Xamarin.PhotoEditor.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Visitor;

namespace Quaritro.Xamarin.PhotoEditor.Plugins
{
    public abstract class Plugin<TPluginDelegate> : IPlugin where TPluginDelegate : IPluginDelegate
    {
        public TPluginDelegate Delegate { get; set; }

        /// <summary>
        /// Uses the runtime type, so PlaceholderPlugin reports "PlaceholderPlugin" here and its
        /// namespace-qualified name in Description.
        /// </summary>
        public string Title => GetType().Name;

        public string Description => GetType().FullName;

        public abstract object ApplyOnPhotoEditorView(ApplyPluginContext context);

        public virtual void Accept(IPhotoEditorVisitor visitor)
        {
            visitor.Visit(this);
        }

        public abstract void DisapplyOnPhotoEditorView(DisapplyPluginContext context);
    }

    public abstract class Plugin<TPluginDelegate, TPluginDrawer> : Plugin<TPluginDelegate> where TPluginDelegate : IPluginDelegate where TPluginDrawer : IPluginDrawer
    {
        public override object ApplyOnPhotoEditorView(ApplyPluginContext context)
        {
            // GetDrawer is called again on disapply, so it must return, each time, a drawer that
            // can undo this apply.
            return GetDrawer(context.PhotoEditorView.PluginDrawersFactory()).ApplyOnPhotoEditorView(context);
        }

        [System.Diagnostics.DebuggerStepThrough]
        protected abstract TPluginDrawer GetDrawer(IPluginDrawerFactory drawerFactory);

        public override void DisapplyOnPhotoEditorView(DisapplyPluginContext context)
        {
            GetDrawer(context.PhotoEditorView.PluginDrawersFactory()).DisapplyOnPhotoEditorView(context);
        }
    }

    public class RecursivePlugin : IPlugin
    {
        public IPlugin Plugin { get; }
        public Func<IPhotoEditorView, bool> CanApplyOnPhotoEditorView { get; set; }

        public RecursivePlugin(IPlugin plugin, Func<IPhotoEditorView, bool> canApplyOnPhotoEditorView = null)
        {
            Plugin = plugin;
            // A null predicate becomes one that accepts every view. The predicate is checked only
            // for the view passed to apply; nested views get the plugin without it.
            CanApplyOnPhotoEditorView = canApplyOnPhotoEditorView ?? (_ => true);
        }

        public string Title => "Recursive " + Plugin.Title;
        public string Description => Title;

        public object ApplyOnPhotoEditorView(ApplyPluginContext context)
        {
            context.PhotoEditorView.TransformChanged += PhotoEditorView_TransformChanged;
            context.PhotoEditorView.TransformPushed += PhotoEditorView_TransformPushed;
            ApplyPluginOn(context.PhotoEditorView);
            // No saved data is needed, since disapply only unsubscribes the two handlers.
            return null;
        }

        public void DisapplyOnPhotoEditorView(DisapplyPluginContext context)
        {
            context.PhotoEditorView.TransformChanged -= PhotoEditorView_TransformChanged;
            context.PhotoEditorView.TransformPushed -= PhotoEditorView_TransformPushed;
        }

        private void PhotoEditorView_TransformPushed(object sender, TransformPushedEventArgs e)
        {
            ApplyPluginOnTransform(e.Transform, e.PhotoEditorView);
        }

        private void PhotoEditorView_TransformChanged(object sender, Transforms.Events.TransformChangedEventArgs e)
        {
            // Change events that are not overlay changes are ignored.
            var e2 = e as ImageOverlayTransformChangeEventArgs;
            if (e2 == null)
            {
                return;
            }
            // Nested overlay events are unwrapped recursively until a non-overlay sub-event is
            // reached. Example: overlay A wrapping overlay B wrapping a TransformPushedEventArgs C
            // recurses once into B, then applies the plugin to C's transform in C's view.
            if (e2.SubEventArgs is ImageOverlayTransformChangeEventArgs subEventArgs)
            {
                PhotoEditorView_TransformChanged(sender, subEventArgs);
            }
            else
            {
                if (e2.SubEventArgs is TransformPushedEventArgs e3)
                {
                    ApplyPluginOnTransform(e3.Transform, e3.PhotoEditorView);
                }
            }
        }

        private void ApplyPluginOn(IPhotoEditorView photoEditorView)
        {
            if (CanApplyOnPhotoEditorView(photoEditorView))
            {
                photoEditorView.AddPlugin(Plugin);
            }

            foreach (var transform in photoEditorView.Transforms)
            {
                ApplyPluginOnTransform(transform, photoEditorView);
            }
        }

        private void ApplyPluginOnTransform(IViewableTransform transform, IPhotoEditorView photoEditorView)
        {
            var p = photoEditorView;
            // p is the view the visitor resolves nested views from. It is swapped to the nested
            // view only for AddPlugin and then restored, so each visited transform starts from the
            // outer view.
            transform.Accept(new ActionTransfromVisitor
            {
                VisitTransform = t =>
                {
                    var phe = p;
                    if (t is IRecursiveEditorViewViewableTransform ivwt)
                    {
                        p = ivwt.GetEditorView(p);
                        p.AddPlugin(Plugin);
                        p = phe;
                    }
                }
            });
        }

        public void Accept(IPhotoEditorVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
    
}
