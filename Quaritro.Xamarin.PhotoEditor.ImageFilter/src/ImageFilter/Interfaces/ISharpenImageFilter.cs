namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces
{
    /// <summary>
    /// Marks a filter drawn by the sharpen drawer.
    /// </summary>
    public interface ISharpenImageFilter
    {
    }
}
