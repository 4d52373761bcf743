/*
 * One editing step: it takes a bitmap and the editor running it and returns the transformed
 * bitmap. It raises Changed when altered, exposes Data that can regenerate a transform, and
 * accepts transform visitors.
 */
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;
using Quaritro.Xamarin.PhotoEditor.Visitor;
using System;

namespace Quaritro.Xamarin.PhotoEditor.Interfaces
{
    public interface IImageTransform : ICloneable
    {
        event EventHandler<TransformChangedEventArgs> Changed;
        string Title { get; }
        string Description { get; }

        IBitmap PerformTransformOnImage(IBitmap image, IPhotoEditor photoEditor);

        ITransformData<IImageTransform> Data { get; }

        void Accept(ITransformVisitor visitor);
    }
}
