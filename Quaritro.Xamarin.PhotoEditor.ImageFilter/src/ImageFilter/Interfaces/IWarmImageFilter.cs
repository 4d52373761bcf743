namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces
{
    /// <summary>
    /// Marks a filter drawn by the warm drawer.
    /// </summary>
    public interface IWarmImageFilter
    {
    }
}
