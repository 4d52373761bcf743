using System;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;

namespace Quaritro.Image.Transformations.Platforms
{
    public static class IBitmapExtensions
    {
        /// <summary>
        /// True when both wrap the same platform bitmap (or are both null).
        /// </summary>
        public static bool IsEqualsTo(this IBitmap bitmap, IBitmap other)
        {
            return Equals(bitmap, other);
        }

        /// <summary>
        /// Releases the platform bitmap behind <paramref name="bitmap"/>.
        /// </summary>
        public static void Dispose(this IBitmap bitmap)
        {
            (bitmap as IDisposable)?.Dispose();
        }
    }
}
