/*
 * Builds a fixed vintage colour-matrix filter. Any argument that is not a vintage filter,
 * including null, throws ArgumentException.
 */
using System;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using SkiaSharp;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers
{
    internal class VintageImageFilterDrawerShared : IImageFilterDrawerShared
    {
        public SKImageFilter CreateFilter(IImageFilter filter)
        {
            if (!(filter is IVintageImageFilter))
            {
                throw new ArgumentException("filter should be of type IVintageImageFilter", nameof(filter));
            }

            // The row sums are 1.5, 1.05 and 0.9, so red is lifted most and blue is dimmed. For
            // example, gray 0.5 gives (0.75,0.525,0.45), and alpha is unchanged.
            float[] warmFilter = new float[]
            {
                1.1f, 0.3f, 0.1f, 0f, 0f,
                0.2f, 0.7f, 0.15f, 0f, 0f,
                0.1f, 0.25f, 0.55f, 0f, 0f,
                0f, 0f, 0f, 1f, 0f
            };

            SKColorFilter colorFilter = SKColorFilter.CreateColorMatrix(warmFilter);

            SKImageFilter imageFilter = SKImageFilter.CreateColorFilter(colorFilter, null);

            return imageFilter;
        }
    }
}
