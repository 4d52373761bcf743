using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Events;

/// <summary>
/// Called when an image filter is changed
/// </summary>
public class ImageFilterChangedEventArgs(IImageFilter imageFilter) : EventArgs
{
    /// <summary>
    /// The associated image filter
    /// </summary>
    public IImageFilter ImageFilter { get; } = imageFilter;
}
