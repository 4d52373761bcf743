/*
 * Builds a fixed grayscale SkiaSharp image filter after checking the argument's type. Any other
 * filter, including null, fails the `is` test and throws ArgumentException.
 */
using System;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using SkiaSharp;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers
{
    internal class MonochromeImageFilterDrawerShared : IImageFilterDrawerShared
    {
        public SKImageFilter CreateFilter(IImageFilter filter)
        {
            if (!(filter is IMonochromeImageFilter))
            {
                throw new ArgumentException("filter should be of type IMonochromeImageFilter", nameof(filter));
            }

            // Each row weights (R, G, B, A, 1). Every colour channel becomes 0.33·(R+G+B), red
            // also gets a 0.05 offset, and alpha passes through unchanged. For example, mid gray
            // 0.5 gives 0.495 for green and blue.
            float[] monochromeFilter = new float[]
            {
                0.33f, 0.33f, 0.33f, 0f, 0.05f,
                0.33f, 0.33f, 0.33f, 0f, 0f,
                0.33f, 0.33f, 0.33f, 0f, 0f,
                0f, 0f, 0f, 1f, 0f
            };

            SKColorFilter colorFilter = SKColorFilter.CreateColorMatrix(monochromeFilter);

            SKImageFilter imageFilter = SKImageFilter.CreateColorFilter(colorFilter, null);
            
            return imageFilter;
        }
    }
}
