/*
 * Builds a fixed sepia colour-matrix filter. Any argument that is not a sepia filter, including
 * null, throws ArgumentException.
 */
using System;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using SkiaSharp;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers
{
    internal class SepiaImageFilterDrawerShared : IImageFilterDrawerShared
    {
        public SKImageFilter CreateFilter(IImageFilter filter)
        {
            if (!(filter is ISepiaImageFilter))
            {
                throw new ArgumentException("filter should be of type ISepiaImageFilter", nameof(filter));
            }

            // The row sums are 1.2, 1.0 and 0.8, so a neutral gray turns brown. For example, gray
            // 0.5 gives (0.6,0.5,0.4), and alpha is unchanged.
            float[] sepiaFilter = new float[]
            {
                0.6f, 0.5f, 0.1f, 0f, 0f,
                0.45f, 0.4f, 0.15f, 0f, 0f,
                0.3f, 0.3f, 0.2f, 0f, 0f,
                0f, 0f, 0f, 1f, 0f
            };

            SKColorFilter colorFilter = SKColorFilter.CreateColorMatrix(sepiaFilter);

            SKImageFilter imageFilter = SKImageFilter.CreateColorFilter(colorFilter, null);

            return imageFilter;
        }
    }
}
