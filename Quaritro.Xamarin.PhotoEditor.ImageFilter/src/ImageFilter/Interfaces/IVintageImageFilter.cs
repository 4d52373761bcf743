namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces
{
    /// <summary>
    /// Marks a filter drawn by the vintage drawer.
    /// </summary>
    public interface IVintageImageFilter
    {
    }
}
