using Android.App;
using Android.Graphics;
using SkiaSharp;
using SkiaSharp.Views.Android;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Image;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers;

/// <summary>
/// Perform image filter transformation from an <see cref="SKImageFilter"/>
/// </summary>
public class ImageFilterPerformer(SKImageFilter gpuImageFilter) : IDisposable
{
    /// <summary>
    /// The skia image filter used to transform the image
    /// </summary>
    public SKImageFilter GpuImageFilter { get; set; } = gpuImageFilter;

    /// <summary>
    /// Perform transformation on a <see cref="Bitmap"/>.
    /// </summary>
    /// <param name="bitmap">The bitmap to transform</param>
    /// <returns>The transformed bitmap, or null if the transformation could not be done</returns>
    /// <exception cref="ArgumentNullException">The bitmap is null</exception>
    public Bitmap? PerformTransformOnBitmap(Bitmap? bitmap)
    {
        ArgumentNullException.ThrowIfNull(bitmap);
        using var skImage = bitmap.ToSKImage();
        var bounds = new SKRectI(0, 0, skImage.Width, skImage.Height);
        using var resultImage = skImage.ApplyImageFilter(GpuImageFilter, bounds, bounds, out _, out SKPointI _);
        return resultImage.ToBitmap();
    }

    /// <summary>
    /// Perform transformation on a <see cref="IImageSource"/>.
    /// </summary>
    /// <param name="imageSource">The image source to transform</param>
    /// <returns>The transformed bitmap, or null if the transformation could not be done</returns>
    public Bitmap? PerformTransformOnImageSource(IImageSource imageSource)
    {
        var contentResolver = Application.Context.ContentResolver;
        if (imageSource is not UriImageSource uriSource)
        {
            var bitmap = imageSource.ToAndroidBitmap();
            if (bitmap is not null)
                return PerformTransformOnBitmap(bitmap);
            return null;
        }
        if (contentResolver is null)
            return imageSource.ToAndroidBitmap() is { } fallbackBitmap ? PerformTransformOnBitmap(fallbackBitmap) : null;
        // Using a inputStream saves memory by decoding the image stream into SKImage directly witouth loading the bitmap fully
        using var inputStream = contentResolver.OpenInputStream(uriSource.Uri);
        using var image = SKImage.FromEncodedData(inputStream);
        if (image is null) return imageSource.ToAndroidBitmap() is { } undecodedBitmap ? PerformTransformOnBitmap(undecodedBitmap) : null;
        return PerformTransformOnBitmap(image.ToBitmap());
    }

    #region IDisposable Support
    private bool disposedValue;

    protected virtual void Dispose(bool disposing)
    {
        if (disposedValue) return;
        if (disposing)
        {
            GpuImageFilter.Dispose();
        }

        disposedValue = true;
    }

    /// <summary>
    /// This code added to correctly implement the disposable pattern.
    /// </summary>
    public void Dispose()
    {
        // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
        Dispose(true);
    }
    #endregion
}
