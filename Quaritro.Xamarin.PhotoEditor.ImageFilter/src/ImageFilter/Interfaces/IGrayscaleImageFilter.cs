namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces
{
    /// <summary>
    /// Marks a filter drawn by the grayscale drawer.
    /// </summary>
    public interface IGrayscaleImageFilter
    {
    }
}
