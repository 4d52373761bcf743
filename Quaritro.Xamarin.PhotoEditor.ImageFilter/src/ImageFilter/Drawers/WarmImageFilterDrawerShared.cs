/*
 * Builds a fixed warm colour-matrix filter. Any argument that is not a warm filter, including
 * null, throws ArgumentException.
 */
using System;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using SkiaSharp;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers
{
    internal class WarmImageFilterDrawerShared : IImageFilterDrawerShared
    {
        public SKImageFilter CreateFilter(IImageFilter filter)
        {
            if (!(filter is IWarmImageFilter))
            {
                throw new ArgumentException("filter should be of type IWarmImageFilter", nameof(filter));
            }

            // Green passes through unchanged and blue is scaled by 0.9, while red mixes in some
            // green and blue. For example, gray 0.5 gives (0.7,0.5,0.45), and alpha is unchanged.
            float[] warmFilter = new float[]
            {
                1.1f, 0.2f, 0.1f, 0f, 0f,
                0f, 1f, 0f, 0f, 0f,
                0f, 0f, 0.9f, 0f, 0f,
                0f, 0f, 0f, 1f, 0f
            };

            SKColorFilter colorFilter = SKColorFilter.CreateColorMatrix(warmFilter);

            SKImageFilter imageFilter = SKImageFilter.CreateColorFilter(colorFilter, null);

            return imageFilter;
        }
    }
}
