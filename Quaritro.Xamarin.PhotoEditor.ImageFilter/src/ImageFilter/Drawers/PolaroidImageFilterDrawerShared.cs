/*
 * Builds a fixed polaroid-style colour-matrix filter. The type check is against
 * IPolaroidColorFilter, so any other type, or null, throws ArgumentException.
 */
using System;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using SkiaSharp;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers
{
    internal class PolaroidImageFilterDrawerShared : IImageFilterDrawerShared
    {
        public SKImageFilter CreateFilter(IImageFilter filter)
        {
            if (!(filter is IPolaroidColorFilter))
            {
                throw new ArgumentException("filter should be of type IPolaroidColorFilter", nameof(filter));
            }

            // The diagonal above 1 boosts each channel, and the small cross terms shift hue. Pure
            // red (1,0,0) becomes (1.438,0.122,0.016) before Skia limits the range, and alpha is
            // untouched.
            float[] polaroidFilter = new float[]
            {
                1.438f, -0.062f, -0.062f, 0f, 0f,
                0.122f, 1.378f, -0.122f, 0f, 0f,
                0.016f, -0.16f, 1.483f, 0f, 0f,
                0f, 0f, 0f, 1f, 0f
            };

            SKColorFilter colorFilter = SKColorFilter.CreateColorMatrix(polaroidFilter);

            SKImageFilter imageFilter = SKImageFilter.CreateColorFilter(colorFilter, null);

            return imageFilter;
        }
    }
}
