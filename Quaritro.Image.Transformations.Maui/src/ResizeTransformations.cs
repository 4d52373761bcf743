/*
 * Resizes an Android-backed bitmap to Width and Height. The scale per axis is the requested size
 * over the current size, and ScaleMode picks how those two ratios are used. Aspect-keeping modes
 * use one ratio for both axes; AspectFill also cuts a centred Width by Height window out of the
 * result. Each mode returns a new bitmap and leaves the input unchanged.
 */
using System;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;
using AndroidBitmap = Android.Graphics.Bitmap;

namespace Quaritro.Image.Transformations.Maui
{
    /// <summary>
    /// Scales the image to Width and Height as <see cref="ScaleMode"/> says.
    /// </summary>
    public class ResizeTransformations
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public ScaleMode ScaleMode { get; set; }

        public IBitmap Transform(IBitmap image)
        {
            var native = image.ToNative();
            // For a 400x200 image asked for 100x100, scaleX is 0.25 and scaleY is 0.5.
            var scaleX = (float)Width / native.Width;
            var scaleY = (float)Height / native.Height;

            switch (ScaleMode)
            {
                case ScaleMode.ScaleToFill:
                    // Stretches each axis on its own, so 400x200 becomes exactly 100x100.
                    return AndroidBitmap.CreateScaledBitmap(native, Width, Height, true).ToBitmap();
                case ScaleMode.AspectFit:
                    // The smaller ratio, 0.25, gives 100x50, which fits inside 100x100.
                    return Scale(native, Math.Min(scaleX, scaleY)).ToBitmap();
                case ScaleMode.MinimumSize:
                    // The larger ratio, 0.5, gives 200x100, which is at least 100x100 on both
                    // axes.
                    return Scale(native, Math.Max(scaleX, scaleY)).ToBitmap();
                case ScaleMode.AspectFill:
                    // Covers Width x Height, then cuts the overflow evenly from both sides.
                    var scaled = Scale(native, Math.Max(scaleX, scaleY));
                    // For the 200x100 result, the x offset is (200 - 100) / 2 = 50 and the y
                    // offset is 0, which leaves the middle 100x100.
                    var cut = AndroidBitmap.CreateBitmap(scaled, (scaled.Width - Width) / 2, (scaled.Height - Height) / 2, Width, Height);
                    // Android hands back the scaled bitmap itself when nothing is cut.
                    if (!ReferenceEquals(cut, scaled))
                    {
                        // Recycles only the intermediate bitmap; the input is never recycled here.
                        scaled.Recycle();
                    }
                    return cut.ToBitmap();
                default:
                    // Any value outside the four modes throws.
                    throw new ArgumentOutOfRangeException(nameof(ScaleMode), ScaleMode, null);
            }
        }

        private static AndroidBitmap Scale(AndroidBitmap native, float scale)
        {
            // Rounds to the nearest pixel and keeps at least 1, because CreateScaledBitmap rejects
            // a zero size. A 1000-pixel side scaled by 0.0004 still gets 1 pixel.
            var width = Math.Max(1, (int)Math.Round(native.Width * scale));
            var height = Math.Max(1, (int)Math.Round(native.Height * scale));
            return AndroidBitmap.CreateScaledBitmap(native, width, height, true);
        }
    }
}
