/*
 * Marks monochrome filters and exposes a settable float array named Color.
 */
namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces
{
    public interface IMonochromeImageFilter
    {
        float[] Color { get; set; }
    }
}
