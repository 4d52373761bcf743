namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces
{
    /// <summary>
    /// Marks a filter drawn by the emboss drawer.
    /// </summary>
    public interface IEmbossImageFilter
    {
    }
}
