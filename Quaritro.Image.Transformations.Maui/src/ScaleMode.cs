namespace Quaritro.Image.Transformations.Maui
{
    /// <summary>
    /// How a resize fits the image into the requested width and height.
    /// </summary>
    public enum ScaleMode
    {
        /// <summary>Stretches to exactly the requested size.</summary>
        ScaleToFill,
        /// <summary>Keeps the aspect ratio; the whole image fits inside the requested size.</summary>
        AspectFit,
        /// <summary>Keeps the aspect ratio; the image covers the requested size, the overflow is cut off evenly.</summary>
        AspectFill,
        /// <summary>Keeps the aspect ratio; the image is scaled so that it is at least the requested size.</summary>
        MinimumSize
    }
}
