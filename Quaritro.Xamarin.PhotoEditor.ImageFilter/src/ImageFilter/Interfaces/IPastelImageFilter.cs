namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces
{
    /// <summary>
    /// Marks a filter drawn by the pastel drawer.
    /// </summary>
    public interface IPastelImageFilter
    {
    }
}
