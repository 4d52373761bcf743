// Stand-in for Glide on this machine: scales a bitmap to fill the target size, cropping the overflow equally on both sides.
using Android.Graphics;
using AndroidBitmap = Android.Graphics.Bitmap;

namespace Bumptech.Glide.Load.Resource.Bitmap;

internal sealed class CenterCrop : BitmapTransformation
{
    internal override AndroidBitmap Transform(AndroidBitmap toTransform, int outWidth, int outHeight)
    {
        if (toTransform.Width == outWidth && toTransform.Height == outHeight)
        {
            return toTransform;
        }

        var scale = System.Math.Max((float)outWidth / toTransform.Width, (float)outHeight / toTransform.Height);
        var cropWidth = System.Math.Min(toTransform.Width, (int)System.Math.Round(outWidth / scale));
        var cropHeight = System.Math.Min(toTransform.Height, (int)System.Math.Round(outHeight / scale));
        var matrix = new Matrix();
        matrix.PostScale((float)outWidth / cropWidth, (float)outHeight / cropHeight);
        return AndroidBitmap.CreateBitmap(toTransform, (toTransform.Width - cropWidth) / 2, (toTransform.Height - cropHeight) / 2, cropWidth, cropHeight, matrix, true);
    }
}
