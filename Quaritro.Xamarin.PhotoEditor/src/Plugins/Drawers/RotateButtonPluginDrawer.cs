/*
 * Attaches plugin controls to a photo editor view and removes them again. The public, untyped
 * entry points in PluginDrawer and the Show/Hide bases cast the loose context to the drawer's
 * generic types and pass it to abstract typed overloads, so a concrete drawer only ever handles
 * typed contexts. Apply returns a saved-data object that the caller keeps and passes back to
 * Disapply, Show and Hide. For the rotate button, that object holds the placeholder view and its
 * click handler. Each click advances the rotate transform and the photo view's orientation by a
 * quarter turn.
 */
using System;
using System.Linq;
using Android.Views;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Plugins;
using Quaritro.Xamarin.PhotoEditor.Plugins.Context;
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers;
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Visitor;

namespace Quaritro.Xamarin.PhotoEditor.Plugins.Drawers
{
    /// <summary>
    /// Concrete rotate-button drawer for PhotoEditorView. The plugin's delegate supplies the button
    /// view and decides whether the plugin applies; SavedData keeps the view and its handler
    /// together.
    /// </summary>
    public class RotateButtonPluginDrawer : RotateButtonPluginDrawer<PhotoEditorView, RotateButtonPlugin, RotateButtonPluginDrawer.SavedData>, IRotateButtonPluginDrawer
    {
        protected override object ApplyOnPhotoEditorView(ApplyPluginContext<PhotoEditorView, RotateButtonPlugin> context)
        {
            // The delegate receives an untyped PluginContext built from the typed one, both for
            // GetRotateButon and for CanApplyPlugin.
            var @delegate = context.Plugin.Delegate;
            var pluginContext = new PluginContext
            {
                PhotoEditorView = context.PhotoEditorView,
                Plugin = context.Plugin
            };
            var photoEditorView = context.PhotoEditorView;

            // The 'as' cast gives null if the delegate returns something that is not a View, and
            // the Click subscription below then throws NullReferenceException.
            var placeHolder = @delegate.GetRotateButon(pluginContext) as View;
            // The button is tied to image loading only when the delegate allows the plugin and the
            // editor holds at least one RotateTransform. In that case every ImageLoaded event
            // re-adds the button, and until the first load it is taken out of the view.
            Action detachImageLoaded = null;
            if (@delegate.CanApplyPlugin(pluginContext) && photoEditorView.Transforms.OfType<RotateTransform>().Any())
            {
                void OnImageLoaded(object sender, System.EventArgs args)
                {
                    //Workaround to ensure its displayed above Photo.
                    photoEditorView.RemoveView(placeHolder);
                    // AddView appends the view as the last child, and Android draws later children
                    // over earlier ones.
                    photoEditorView.AddView(placeHolder);
                }
                photoEditorView.PhotoView.ImageLoaded += OnImageLoaded;
                detachImageLoaded = () => photoEditorView.PhotoView.ImageLoaded -= OnImageLoaded;

                if (!photoEditorView.PhotoView.IsImageLoaded)
                {
                    photoEditorView.RemoveView(placeHolder);
                }
            }

            // The handler is stored rather than attached inline so Disapply can detach this exact
            // delegate instance; a new lambda would not match, and -= would do nothing.
            var savedData = new SavedData
            {
                PlaceHolderView = placeHolder,
                DetachImageLoaded = detachImageLoaded,
                Click = (sender, args) =>
                {
                    // A fresh visitor is built per click. Only RotateTransform instances are
                    // changed; other transforms are visited and left as they are.
                    var visitor = new ActionTransfromVisitor
                    {
                        VisitTransform = transform => {
                            if (transform is RotateTransform rotateTransform)
                            {
                                // Example: orientation 270 gives (270 + 90) % 360 = 0, so repeated
                                // clicks cycle through 0, 90, 180 and 270. With two
                                // RotateTransforms, the second reads the orientation the first
                                // just wrote, so one click advances 180.
                                rotateTransform.Degrees = (photoEditorView.PhotoView.Orientation + 90) % 360;
                                photoEditorView.PhotoView.Orientation = rotateTransform.Degrees;
                            }
                        }
                    };
                    foreach (var transform in context.PhotoEditorView.Transforms)
                    {
                        transform.Accept(visitor);
                    }
                }
            };

            // The handler is attached in every case, whatever CanApplyPlugin and the
            // RotateTransform check returned above.
            placeHolder.Click += savedData.Click;

            return savedData;
        }

        protected override void DisapplyOnPhotoEditorView(DisapplyPluginContext<PhotoEditorView, RotateButtonPlugin, SavedData> context)
        {
            var @delegate = context.Plugin.Delegate;
            var pluginContext = new PluginContext
            {
                PhotoEditorView = context.PhotoEditorView,
                Plugin = context.Plugin
            };
            var photoEditor = context.PhotoEditorView;
            var placeHolder = context.SavedData.PlaceHolderView;

            // Detaching with the saved delegate undoes the subscription made in Apply.
            // CanApplyPlugin is asked again here, so the view is removed only if the delegate
            // allows the plugin at this moment.
            placeHolder.Click -= context.SavedData.Click;
            context.SavedData.DetachImageLoaded?.Invoke();
            if (@delegate.CanApplyPlugin(pluginContext))
            {
                photoEditor.RemoveView(placeHolder);
            }            
        }

        protected override void Show(PluginContext<PhotoEditorView, RotateButtonPlugin> context, object savedDataObject)
        {
            var view = ((SavedData)savedDataObject).PlaceHolderView;
            // Removing first means AddView never receives a view that still has this parent, which
            // Android rejects. It also leaves the button as the topmost child.
            context.PhotoEditorView.RemoveView(view);
            context.PhotoEditorView.AddView(view);
        }

        protected override void Hide(PluginContext<PhotoEditorView, RotateButtonPlugin> context, object savedDataObject)
        {
            var view = ((SavedData)savedDataObject).PlaceHolderView;
            // Only the view leaves the layout; the click handler stays attached, so a later Show
            // brings back a working button.
            context.PhotoEditorView.RemoveView(view);
        }

        /// <summary>
        /// Returned by Apply and handed back on Disapply, Show and Hide. It is the only link
        /// between the button view and the handler attached to it.
        /// </summary>
        public class SavedData
        {
            public View PlaceHolderView { get; set; }
            public EventHandler Click { get; set; }
            public Action DetachImageLoaded { get; set; }
        }
    }

    /// <summary>
    /// Turns the untyped Show and Hide calls of IPlaceHolderPluginDrawer into typed ones;
    /// subclasses implement only the typed overloads.
    /// </summary>
    public abstract class ActionButtonPluginDrawer<TPhotoEditorView, TPlugin, TSavedData> : PluginDrawer<TPhotoEditorView, TPlugin, TSavedData>, IPlaceHolderPluginDrawer
        where TPhotoEditorView : class, IPhotoEditorView
        where TPlugin : class, IPlugin
        where TSavedData : class
    {

        protected abstract void Show(PluginContext<TPhotoEditorView, TPlugin> context, object savedData);

        protected abstract void Hide(PluginContext<TPhotoEditorView, TPlugin> context, object savedData);


        public void Show(PluginContext context, object savedData)
        {
            var plugin = context.Plugin as TPlugin;
            var photoEditor = context.PhotoEditorView as TPhotoEditorView;
            var typedContext = new PluginContext<TPhotoEditorView, TPlugin>
            {
                PhotoEditorView = photoEditor,
                Plugin = plugin
            };
            Show(typedContext, savedData);
        }

        public void Hide(PluginContext context, object savedData)
        {
            var plugin = context.Plugin as TPlugin;
            var photoEditor = context.PhotoEditorView as TPhotoEditorView;
            var typedContext = new PluginContext<TPhotoEditorView, TPlugin>
            {
                PhotoEditorView = photoEditor,
                Plugin = plugin
            };
            Hide(typedContext, savedData);
        }
    }

    /// <summary>
    /// Same typed bridging of Show and Hide as ActionButtonPluginDrawer, under its own type name.
    /// </summary>
    public abstract class PlaceholderPluginDrawer<TPhotoEditorView, TPlugin, TSavedData> : PluginDrawer<TPhotoEditorView, TPlugin, TSavedData>, IPlaceHolderPluginDrawer
    where TPhotoEditorView : class, IPhotoEditorView
    where TPlugin : class, IPlugin
    where TSavedData : class
    {
        protected abstract void Show(PluginContext<TPhotoEditorView, TPlugin> context, object savedData);

        protected abstract void Hide(PluginContext<TPhotoEditorView, TPlugin> context, object savedData);

        public void Show(PluginContext context, object savedData)
        {
            var plugin = context.Plugin as TPlugin;
            var photoEditor = context.PhotoEditorView as TPhotoEditorView;
            var typedContext = new PluginContext<TPhotoEditorView, TPlugin>
            {
                PhotoEditorView = photoEditor,
                Plugin = plugin
            };
            Show(typedContext, savedData);
        }

        public void Hide(PluginContext context, object savedData)
        {
            var plugin = context.Plugin as TPlugin;
            var photoEditor = context.PhotoEditorView as TPhotoEditorView;
            var typedContext = new PluginContext<TPhotoEditorView, TPlugin>
            {
                PhotoEditorView = photoEditor,
                Plugin = plugin
            };
            Hide(typedContext, savedData);
        }
    }

    /// <summary>
    /// Base of all drawers. The public overloads cast the untyped contexts with 'as', which the
    /// class constraints make possible. A mismatched editor view, plugin or saved data therefore
    /// reaches the typed overload as null instead of throwing.
    /// </summary>
    public abstract class PluginDrawer<TPhotoEditorView, TPlugin, TSavedData> : IPluginDrawer
        where TPhotoEditorView : class, IPhotoEditorView
        where TPlugin : class, IPlugin
        where TSavedData : class
    {
        protected abstract object ApplyOnPhotoEditorView(ApplyPluginContext<TPhotoEditorView, TPlugin> context);

        protected abstract void DisapplyOnPhotoEditorView(DisapplyPluginContext<TPhotoEditorView, TPlugin, TSavedData> context);

        /// <summary>
        /// Applys the plugin.
        /// </summary>
        /// <returns>The plugin Apply Saved Data</returns>
        public object ApplyOnPhotoEditorView(ApplyPluginContext context)
        {
            var plugin = context.Plugin as TPlugin;
            var photoEditor = context.PhotoEditorView as TPhotoEditorView;
            var typedContext = new ApplyPluginContext<TPhotoEditorView, TPlugin>
            {
                PhotoEditorView = photoEditor,
                Plugin = plugin
            };
            return ApplyOnPhotoEditorView(typedContext);
        }

        public void DisapplyOnPhotoEditorView(DisapplyPluginContext context)
        {
            var plugin = context.Plugin as TPlugin;
            var photoEditor = context.PhotoEditorView as TPhotoEditorView;
            // Disapply receives what Apply returned only if that object is a TSavedData; anything
            // else arrives as null.
            var savedData = context.SavedData as TSavedData;

            var typedContext = new DisapplyPluginContext<TPhotoEditorView, TPlugin, TSavedData>
            {
                PhotoEditorView = photoEditor,
                Plugin = plugin,
                SavedData = savedData
            };
            DisapplyOnPhotoEditorView(typedContext);
        }
    }

    /// <summary>
    /// A drawer with no visible effect: Apply returns an empty SavedData and Disapply does nothing,
    /// so callers still get an object to pass back.
    /// </summary>
    public class SimplePluginDrawer : PluginDrawer<IPhotoEditorView, IPlugin, SimplePluginDrawer.SavedData>
    {
        protected override object ApplyOnPhotoEditorView(ApplyPluginContext<IPhotoEditorView, IPlugin> context)
        {
            return new SavedData
            {
            };
        }

        protected override void DisapplyOnPhotoEditorView(DisapplyPluginContext<IPhotoEditorView, IPlugin, SavedData> context)
        {

        }

        public class SavedData
        {
        }
    }

    /// <summary>
    /// Same typed bridging for rotate-button drawers, with the casts done once in ToTypedContext.
    /// </summary>
    public abstract class RotateButtonPluginDrawer<TPhotoEditorView, TPlugin, TSavedData> : PluginDrawer<TPhotoEditorView, TPlugin, TSavedData>, IRotateButtonPluginDrawer
        where TPhotoEditorView : class, IPhotoEditorView
        where TPlugin : class, IPlugin
        where TSavedData : class
    {
        protected abstract void Show(PluginContext<TPhotoEditorView, TPlugin> context, object savedData);

        protected abstract void Hide(PluginContext<TPhotoEditorView, TPlugin> context, object savedData);

        public void Show(PluginContext context, object savedData)
        {
            Show(ToTypedContext(context), savedData);
        }

        public void Hide(PluginContext context, object savedData)
        {
            Hide(ToTypedContext(context), savedData);
        }

        private static PluginContext<TPhotoEditorView, TPlugin> ToTypedContext(PluginContext context)
        {
            return new PluginContext<TPhotoEditorView, TPlugin>
            {
                PhotoEditorView = context.PhotoEditorView as TPhotoEditorView,
                Plugin = context.Plugin as TPlugin
            };
        }
    }
}
