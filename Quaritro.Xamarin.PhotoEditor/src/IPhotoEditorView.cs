/*
 * Defines an editor view that holds a stack of viewable transforms and a set of plugins, raises
 * events when the image source or the transforms change, and accepts visitors. The two manager
 * interfaces split the transform and plugin operations, so code can depend on just one of them.
 */
using Quaritro.Xamarin.PhotoEditor.Events;
using Quaritro.Xamarin.PhotoEditor.Gestures;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Plugins;
using Quaritro.Xamarin.PhotoEditor.Plugins.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Visitor;
using System;
using System.Collections.Generic;

namespace Quaritro.Xamarin.PhotoEditor
{
    public interface IPhotoEditorView : IPhotoEditorViewTransformsManager, IPhotoEditorViewPluginsManager
    {
        event EventHandler<ImageSourceChangedEventArgs> ImageSourceChanged;

        event EventHandler<TransformPushedEventArgs> TransformPushed;

        event EventHandler<TransformPoppedEventArgs> TransformPopped;

        /// <summary>
        /// The type is qualified with Transforms.Events because that namespace is not imported
        /// here.
        /// </summary>
        event EventHandler<Transforms.Events.TransformChangedEventArgs> TransformChanged;

        IImageSource ImageSource { get; set; }

        void Accept(IPhotoEditorViewVisitor visitor);
    }

    public interface IPhotoEditorViewPluginsManager
    {
        IEnumerable<IPlugin> Plugins { get; }
        void AddPlugin(IPlugin transform);
        void RemovePlugin(IPlugin plugin);
    }

    public interface IPhotoEditorViewTransformsManager
    {
        IEnumerable<IViewableTransform> Transforms { get; set; }

        /// <summary>
        /// The editing flag defaults to false, so callers that leave it out push without it.
        /// </summary>
        void PushTransform(IViewableTransform transform, bool editing = false);
        IViewableTransform PopTransform();
        void RemoveTransform(IViewableTransform transform);
        IViewableTransform EditingTransform { get; set; }
    }
}
