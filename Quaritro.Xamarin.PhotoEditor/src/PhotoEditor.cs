using Android.Graphics;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Visitor;

namespace Quaritro.Xamarin.PhotoEditor;

public class PhotoEditor : IPhotoEditor, IPhotoEditorElement
{
    /// <summary>
    /// Contains the transforms that should be applied when rendering
    /// </summary>
    protected List<IImageTransform> Transforms;

    public PhotoEditor() : this(new List<IImageTransform>())
    {
    }

    public IViewableTransformDrawerFactory DrawersFactory { get; } = new ViewableTransformDrawerFactory();

    /// <summary>
    /// Initialize a new PhotoEditor with some init transforms
    /// </summary>
    /// <param name="transforms"></param>
    public PhotoEditor(IEnumerable<IImageTransform>? transforms)
    {
        Transforms = new List<IImageTransform>();

        if (transforms == null)
        {
            return;
        }

        foreach (var transform in transforms)
        {
            Transforms.Add(transform);
        }
    }

    /// <summary>
    /// Add a transformation to the composition
    /// </summary>
    /// <param name="transform"></param>
    public void AddTransform(IImageTransform transform)
    {
        Transforms.Add(transform);
    }

    /// <summary>
    /// Add many transformation to the composition
    /// </summary>
    /// <param name="transforms"></param>
    public void AddTransforms(List<IImageTransform> transforms)
    {
        Transforms.AddRange(transforms);
    }

    /// <summary>
    /// Insert a new transformation at specified elevtion
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="index"></param>
    public void InsertTransformAt(IImageTransform transform, int index)
    {
        if (Transforms.Count == 0)
        {
            Transforms.Add(transform);
            return;
        }

        Transforms.Insert(index, transform);
    }

    /// <summary>
    /// Remove transformation by itr index (elevation)
    /// </summary>
    /// <param name="index"></param>
    public void RemoveTransformAt(int index)
    {
        Transforms.RemoveAt(index);
    }

    /// <summary>
    /// Remove a transformation
    /// </summary>
    /// <param name="transform"></param>
    public void RemoveTransform(IImageTransform transform)
    {
        Transforms.Remove(transform);
    }

    /// <summary>
    /// Remove the last added transformation to the composition
    /// </summary>
    public void RemoveLastTransform()
    {
        Transforms.RemoveAt(Transforms.Count - 1);
    }

    /// <summary>
    /// Move a transformation frome a elevation to the other
    /// </summary>
    /// <param name="atIndex"></param>elevation
    /// <param name="toIndex"></param>new elevation
    public void MoveTransform(int atIndex, int toIndex)
    {
        Transforms.Insert(toIndex > atIndex ? toIndex + 1 : toIndex, Transforms[atIndex]);
        RemoveTransformAt(toIndex <= atIndex ? atIndex + 1 : atIndex);
    }

    public IPhotoEditor GetNewInstance(IEnumerable<IImageTransform> transforms)
    {
        return new PhotoEditor(transforms);
    }

    public IBitmap? ApplyTransformsOnImage(IImageSource imageSource)
    {
        if (imageSource == null)
        {
            return null;
        }

        var image = imageSource.GetImage();

        foreach (var transform in Transforms)
        {
            var previousImage = image;
            image = transform.PerformTransformOnImage(image, this);

            if (!Quaritro.Image.Transformations.Platforms.IBitmapExtensions.IsEqualsTo(image, previousImage))
            {
                Quaritro.Image.Transformations.Platforms.IBitmapExtensions.Dispose(previousImage);
            }
        }

        return image;
    }

    /// <summary>
    /// Clean up and release resources
    /// </summary>
    /// <param name="iBitmap"></param>
    public void DisposeBitmap([System.Diagnostics.CodeAnalysis.NotNull] IBitmap? iBitmap)
    {
        _ = iBitmap ?? throw new ArgumentNullException(nameof(iBitmap));

        var bitmap = iBitmap.ToNative();
        if (bitmap == null)
        {
            throw new InvalidOperationException($"Can't dispose a null {nameof(iBitmap)} object");
        }
        if (!bitmap.IsRecycled)
        {
            bitmap.Recycle();
        }
        bitmap.Dispose();
    }

    public void Accept(IPhotoEditorVisitor photoEditorVisitor)
    {
        photoEditorVisitor.Visit(this);
    }
}
