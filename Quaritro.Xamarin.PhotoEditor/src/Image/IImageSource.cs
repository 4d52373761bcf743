/*
 * Yields an IBitmap on demand, is cloned through the editor's own ICloneable, and must be
 * disposed.
 */
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using System;

namespace Quaritro.Xamarin.PhotoEditor.Image
{
    public interface IImageSource : Interfaces.ICloneable, IDisposable
    {
        IBitmap GetImage();
    }
}
