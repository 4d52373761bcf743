/*
 * Decode settings for image sources and their conversion to Android BitmapFactory.Options. Only
 * the sample size and mutability are copied; every other BitmapFactory field keeps its default.
 */
using Android.Graphics;

namespace Quaritro.Xamarin.PhotoEditor.Image
{
    public class ImageSourceOption
    {
        /// <summary>
        /// Passed to BitmapFactory unchanged. The default of 0 decodes at full size, since
        /// BitmapFactory treats any value below 1 as 1.
        /// </summary>
        public int InSampleSize { get; set; }

        public bool InMutable { get; set; }
    }

    public static class ImageSourceOptionExtensions
    {
        public static BitmapFactory.Options ToBitmapFactoryOptions(
            [System.Diagnostics.CodeAnalysis.NotNull] this ImageSourceOption imageSourceOption)
        {
            if (imageSourceOption == null)
            {
                throw new System.ArgumentNullException(nameof(imageSourceOption));
            }

            return new BitmapFactory.Options
            {
                InSampleSize = imageSourceOption.InSampleSize,
                InMutable = imageSourceOption.InMutable
            };
        }
    }

}
