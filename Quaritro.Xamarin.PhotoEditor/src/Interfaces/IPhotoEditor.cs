/*
 * An ordered list of image transforms that can be applied to an image source to produce a bitmap.
 * Transforms are added, inserted, removed or moved by index or by reference. GetNewInstance builds
 * a separate editor from a given set of transforms, and DisposeBitmap releases a bitmap through
 * the editor.
 */
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Visitor;
using System.Collections.Generic;

namespace Quaritro.Xamarin.PhotoEditor.Interfaces
{
    public interface IPhotoEditor: IPhotoEditorElement
    {
        void AddTransform(IImageTransform transform);
        void AddTransforms(List<IImageTransform> transforms);
        void InsertTransformAt(IImageTransform transform, int index);
        void RemoveTransformAt(int index);
        void RemoveTransform(IImageTransform transform);
        void RemoveLastTransform();
        void MoveTransform(int atIndex, int toIndex);

        IViewableTransformDrawerFactory DrawersFactory { get; }

        IBitmap ApplyTransformsOnImage(IImageSource imageSource);

        IPhotoEditor GetNewInstance(IEnumerable<IImageTransform> transforms);

        void DisposeBitmap(IBitmap bitmap);

    }
}
