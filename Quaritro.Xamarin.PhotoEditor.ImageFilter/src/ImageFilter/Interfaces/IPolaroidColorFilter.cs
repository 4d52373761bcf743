namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces
{
    /// <summary>
    /// Marks a filter drawn by the polaroid drawer.
    /// </summary>
    public interface IPolaroidColorFilter
    {
    }
}
