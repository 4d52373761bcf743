/*
 * Builds preview thumbnails for the photo editor. It may drop the first stored transform of a
 * given type and temporarily add a candidate. It then replays the transforms onto an editor
 * supplied by the delegate and inserts a crop-rotate transform at index 1. Finally it renders the
 * delegate's image source for the requested size and data-source type.
 */
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Postcard.Mobile.Client.Sydatia.Core.DataSource.Customization;

public class CustomizationImagesDataSource
{
    #region - Properties, Variables
    public CustomizationImagesDataSourceType CustomizationImagesDataSourceType 
    { 
        get => _customizationImagesDataSourceType;
        set { 
        _customizationImagesDataSourceType = value; 
        }
    }

    public List<IViewableTransform> Transforms { get; set; }

    private CustomizationImagesDataSourceType _customizationImagesDataSourceType = CustomizationImagesDataSourceType.Others;

    private WeakReference<ICustomizationImagesDataSourceDelegate> _weakDelegate;
    public ICustomizationImagesDataSourceDelegate Delegate
    {
        get
        {
            // Delegate must be set before it is read, because _weakDelegate starts as null.
            _weakDelegate.TryGetTarget(out ICustomizationImagesDataSourceDelegate @delegate);
            return @delegate;
        }
        set
        {
            _weakDelegate = new WeakReference<ICustomizationImagesDataSourceDelegate>(value);
        }
    }
    #endregion

    #region Actions
    /// <summary>
    /// Example: Transforms [A, B] where B is the given type, with C to add. B is removed from
    /// Transforms for good, and the editor receives A then C. C is then removed again, leaving
    /// Transforms as [A].
    /// </summary>
    public IBitmap CreateThumbnail(Size size, Type viewableTransformType = null, IViewableTransform transformToAdd = null)
    {
        if (viewableTransformType != null)
        {
            // Matches the exact runtime type only, so subclasses are not removed and only the
            // first match goes.
            var transformToRemove = Transforms.FirstOrDefault(t => t.GetType() == viewableTransformType);
            if (transformToRemove != null)
            {
                Transforms.Remove(transformToRemove);
            }
        }

        if (transformToAdd != null)
        {
            Transforms.Add(transformToAdd);
        }

        var photoEditor = Delegate.GetPhotoEditor();
        foreach (var transform in Transforms)
        {
            photoEditor.AddTransform(transform);
        }

        if (transformToAdd != null)
        {
            Transforms.Remove(transformToAdd);
        }

        // Added to the editor only, never stored in Transforms, and placed after the first
        // replayed transform.
        photoEditor.InsertTransformAt(new CropRotateTransform(), 1);

        var imageSource = Delegate.GetDrawerImageSource(size, CustomizationImagesDataSourceType);
        return photoEditor.ApplyTransformsOnImage(imageSource);
    }
    #endregion
}
