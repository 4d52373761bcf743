namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces
{
    /// <summary>
    /// Marks a filter drawn by the cold drawer.
    /// </summary>
    public interface IColdImageFilter
    {
    }
}
