/*
 * Builds a fixed pastel colour-matrix filter. Any argument that is not a pastel filter, including
 * null, throws ArgumentException.
 */
using System;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using SkiaSharp;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers
{
    internal class PastelImageFilterDrawerShared : IImageFilterDrawerShared
    {
        public SKImageFilter CreateFilter(IImageFilter filter)
        {
            if (!(filter is IPastelImageFilter))
            {
                throw new ArgumentException("filter should be of type IPastelImageFilter", nameof(filter));
            }

            // Each channel keeps 0.75 of itself and adds 0.25 of each other channel. Pure red
            // (1,0,0) becomes (0.75,0.25,0.25), which softens saturation, and alpha is unchanged.
            float[] pastelFilter = new float[]
            {
                0.75f, 0.25f, 0.25f, 0f, 0f,
                0.25f, 0.75f, 0.25f, 0f, 0f,
                0.25f, 0.25f, 0.75f, 0f, 0f,
                0f, 0f, 0f, 1f, 0f
            };

            SKColorFilter colorFilter = SKColorFilter.CreateColorMatrix(pastelFilter);

            // A null input means the colour filter acts on the source being drawn.
            SKImageFilter imageFilter = SKImageFilter.CreateColorFilter(colorFilter, null);

            return imageFilter;
        }
    }
}
