namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces
{
    /// <summary>
    /// Marks a filter drawn by the sepia drawer.
    /// </summary>
    public interface ISepiaImageFilter
    {
    }
}
