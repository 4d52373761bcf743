/*
 * An internal contract that turns a filter object into a SkiaSharp image filter that a drawer can
 * apply.
 */
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using SkiaSharp;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers
{
    internal interface IImageFilterDrawerShared
    {
        SKImageFilter CreateFilter(IImageFilter filter);
    }
}
