// Stand-in for Glide on this machine: starts requests for a context, one per model to load (a path or URL, a file, a Uri, a bitmap).
using Android.Content;

namespace Bumptech.Glide;

public class RequestManager : Java.Lang.Object
{
    private readonly Context context;

    internal RequestManager(Context context)
    {
        this.context = context;
    }

    // A local path, or a Uri's text (file:, content:, http: or https:).
    public RequestBuilder Load(string model) => new(context, model);

    public RequestBuilder Load(Java.IO.File model) => new(context, model);

    public RequestBuilder Load(Android.Net.Uri model) => new(context, model);

    public RequestBuilder Load(Android.Graphics.Bitmap model) => new(context, model);
}
