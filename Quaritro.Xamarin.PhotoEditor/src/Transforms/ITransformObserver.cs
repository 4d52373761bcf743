/*
 * Events for watching an image and its transform stack: the image changes, and a transform starts
 * editing, is about to be pushed, is pushed, changes or is popped.
 */
using Quaritro.Xamarin.PhotoEditor.Events;
using System;

namespace Quaritro.Xamarin.PhotoEditor.Transforms
{
    public interface ITransformObserver
    {
        event EventHandler<ImageChangedEventArgs> ImageChanged;
        event EventHandler<TransformEventArgs> TransformStartEditing;
        event EventHandler<TransformEventArgs> TransformWillPush;
        event EventHandler<TransformEventArgs> TransformPushed;
        event EventHandler<TransformEventArgs> TransformChangedEvent;
        event EventHandler<TransformEventArgs> TransformPopped;
    }
}
