// Stand-in for Glide on this machine: a change made to a loaded bitmap for the size of its target, off the main thread.
using AndroidBitmap = Android.Graphics.Bitmap;

namespace Bumptech.Glide.Load.Resource.Bitmap;

public abstract class BitmapTransformation : Java.Lang.Object
{
    internal abstract AndroidBitmap Transform(AndroidBitmap toTransform, int outWidth, int outHeight);
}
