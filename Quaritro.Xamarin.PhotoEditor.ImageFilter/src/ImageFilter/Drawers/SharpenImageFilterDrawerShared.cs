/*
 * Builds a 3×3 convolution sharpen filter rather than a colour matrix. Any argument that is not a
 * sharpen filter, including null, throws ArgumentException.
 */
using System;
using Quaritro.Xamarin.PhotoEditor.ImageFilter.Interfaces;
using SkiaSharp;

namespace Quaritro.Xamarin.PhotoEditor.ImageFilter.Drawers
{
    internal class SharpenImageFilterDrawerShared : IImageFilterDrawerShared
    {
        /// <summary>
        /// The kernel weights sum to 1 with gain 1 and bias 0, so flat areas stay the same:
        /// 9v−8v=v. A pixel of 0.6 among 0.5 neighbours becomes 1.4, which exaggerates the edge.
        /// The offset (1,1) centres the kernel, Clamp repeats the edge pixels, and false leaves
        /// alpha unconvolved.
        /// </summary>
        public SKImageFilter CreateFilter(IImageFilter filter)
        {
            if (!(filter is ISharpenImageFilter))
            {
                throw new ArgumentException("filter should be of type ISharpenImageFilter", nameof(filter));
            }

            //Declare sharpen matrix
            float[] sharpenFilter = new float[]
            {
                -1f, -1f, -1f,
                -1f, 9f, -1f,
                -1f, -1f, -1f
            };

            //Create image filter with convolution matrix
            return SKImageFilter.CreateMatrixConvolution(new SKSizeI(3, 3), sharpenFilter, 1f, 0f, new SKPointI(1, 1), SKShaderTileMode.Clamp, false);
        }
    }
}
