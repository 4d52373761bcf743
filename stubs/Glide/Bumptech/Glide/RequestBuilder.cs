// Stand-in for Glide on this machine: a request for one image: its model is loaded off the main thread (files and content through the ContentResolver, http and https with an HttpClient), transformed, then set on the image view on the main looper; a newer request into the same view replaces it.
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Bumptech.Glide.Load.Resource.Bitmap;
using Bumptech.Glide.Load.Resource.Drawable;

namespace Bumptech.Glide;

public class RequestBuilder : Java.Lang.Object
{
    private static readonly HttpClient Http = new();
    private static readonly ConditionalWeakTable<ImageView, RequestBuilder> Targets = new();

    private readonly Context context;
    private readonly object model;
    private readonly List<BitmapTransformation> transformations = new();

    internal RequestBuilder(Context context, object model)
    {
        this.context = context;
        this.model = model;
    }

    public RequestBuilder Apply(Bumptech.Glide.Request.RequestOptions options)
    {
        transformations.AddRange(options.Transformations);
        return this;
    }

    public RequestBuilder Transform(BitmapTransformation transformation)
    {
        transformations.Add(transformation);
        return this;
    }

    // The cross-fade is an animation; the host shows the image at once.
    public RequestBuilder Transition(DrawableTransitionOptions transitionOptions) => this;

    // The view is cleared while the image loads; the size to transform to is the view's once laid out, else its layout's exact size, else the image's own.
    public void Into(ImageView view)
    {
        Targets.AddOrUpdate(view, this);
        view.SetImageBitmap(null);
        var width = view.Width > 0 ? view.Width : view.LayoutParameters?.Width ?? 0;
        var height = view.Height > 0 ? view.Height : view.LayoutParameters?.Height ?? 0;
        var mainLooper = new Handler(Looper.MainLooper);
        _ = Task.Run(async () =>
        {
            Bitmap bitmap;
            try
            {
                bitmap = await LoadAsync();
                foreach (var transformation in transformations)
                {
                    if (bitmap == null)
                    {
                        break;
                    }

                    bitmap = transformation.Transform(bitmap, width > 0 ? width : bitmap.Width, height > 0 ? height : bitmap.Height);
                }
            }
            catch (Exception)
            {
                // A load that fails leaves the view cleared, as Glide with no error image does.
                bitmap = null;
            }

            mainLooper.Post(() =>
            {
                if (bitmap != null && Targets.TryGetValue(view, out var current) && current == this)
                {
                    view.SetImageBitmap(bitmap);
                }
            });
        });
    }

    private Task<Bitmap> LoadAsync() => model switch
    {
        Bitmap bitmap => Task.FromResult(bitmap),
        Java.IO.File file => Task.FromResult(BitmapFactory.DecodeFile(file.AbsolutePath)),
        Android.Net.Uri uri => LoadAsync(uri),
        string path when path.StartsWith('/') => Task.FromResult(BitmapFactory.DecodeFile(path)),
        string text => LoadAsync(Android.Net.Uri.Parse(text)),
        _ => Task.FromResult<Bitmap>(null),
    };

    private async Task<Bitmap> LoadAsync(Android.Net.Uri uri)
    {
        var text = uri.ToString();
        if (text.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || text.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
        {
            var bytes = await Http.GetByteArrayAsync(text);
            return BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
        }

        await using var stream = context.ContentResolver.OpenInputStream(uri);
        return BitmapFactory.DecodeStream(stream);
    }
}
