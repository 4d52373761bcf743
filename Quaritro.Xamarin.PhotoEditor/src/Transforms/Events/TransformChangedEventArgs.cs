/*
 * Event data naming the transform that changed, set once at construction; CompoundTransform
 * forwards these from sub-transforms unchanged.
 */
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using System;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Events
{
    public class TransformChangedEventArgs : EventArgs
    {
        public IImageTransform Transform { get;  }
        
        public TransformChangedEventArgs(IImageTransform transform)
        {
            Transform = transform;
        }
    }
}
