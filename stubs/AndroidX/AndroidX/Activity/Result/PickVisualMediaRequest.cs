// Stand-in for AndroidX on this machine: what the photo picker is asked to show (images, videos), made with its builder.
using AndroidX.Activity.Result.Contract;

namespace AndroidX.Activity.Result;

public sealed class PickVisualMediaRequest : Java.Lang.Object
{
    private PickVisualMediaRequest(ActivityResultContracts.PickVisualMedia.IVisualMediaType mediaType)
    {
        MediaType = mediaType;
    }

    public ActivityResultContracts.PickVisualMedia.IVisualMediaType MediaType { get; }

    public sealed class Builder : Java.Lang.Object
    {
        // None set: images and videos.
        private ActivityResultContracts.PickVisualMedia.IVisualMediaType mediaType;

        public Builder SetMediaType(ActivityResultContracts.PickVisualMedia.IVisualMediaType value)
        {
            mediaType = value;
            return this;
        }

        public PickVisualMediaRequest Build() => new(mediaType);
    }
}
