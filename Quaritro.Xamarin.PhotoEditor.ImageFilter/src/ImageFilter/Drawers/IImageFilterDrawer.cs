/*
 * Declares how a filter is applied either to an image source or to a bitmap; the bitmap form can
 * take an editor, which defaults to null.
 */
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers
{
    public interface IImageFilterDrawer
    {
        IImageSource PerformTransformOnImageSource(IImageFilter filter, IImageSource imageSource);

        IBitmap PerformTransformOnImage(IImageFilter filter, IBitmap bitmap, IPhotoEditor editor = null);
    }
}
