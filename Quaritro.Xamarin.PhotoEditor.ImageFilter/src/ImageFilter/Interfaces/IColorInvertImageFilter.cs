namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces
{
    /// <summary>
    /// Marks a filter drawn by the color-invert drawer.
    /// </summary>
    public interface IColorInvertImageFilter
    {
    }
}
