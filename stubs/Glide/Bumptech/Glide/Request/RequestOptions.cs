// Stand-in for Glide on this machine: options applied to a request (the transformations of its image).
using Bumptech.Glide.Load.Resource.Bitmap;

namespace Bumptech.Glide.Request;

public class RequestOptions : Java.Lang.Object
{
    private RequestOptions(params BitmapTransformation[] transformations)
    {
        Transformations = transformations;
    }

    internal IReadOnlyList<BitmapTransformation> Transformations { get; }

    // Scales the image to fill the target, cropping what overflows equally on both sides.
    public static RequestOptions CenterCropTransform() => new(new CenterCrop());
}
