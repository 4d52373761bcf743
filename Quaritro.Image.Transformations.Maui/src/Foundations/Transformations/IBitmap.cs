namespace Quaritro.Image.Transformations.Maui.Foundations.Transformations
{
    /// <summary>
    /// A platform bitmap seen by the transformations: its size in pixels.
    /// </summary>
    public interface IBitmap
    {
        int Width { get; }

        int Height { get; }
    }
}
