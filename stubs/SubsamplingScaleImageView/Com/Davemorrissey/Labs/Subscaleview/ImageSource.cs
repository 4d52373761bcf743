// Stand-in for Subsampling Scale Image View on this machine: where the view's image comes from, a bitmap (the view then owns it) or a URI.
using Android.Graphics;

namespace Com.Davemorrissey.Labs.Subscaleview;

public sealed class ImageSource : Java.Lang.Object
{
    private ImageSource(Bitmap bitmap, Android.Net.Uri uri)
    {
        Bitmap = bitmap;
        Uri = uri;
    }

    public Bitmap Bitmap { get; }

    public Android.Net.Uri Uri { get; }

    public static ImageSource InvokeBitmap(Bitmap bitmap) => new(bitmap, null);

    public static ImageSource InvokeUri(Android.Net.Uri uri) => new(null, uri);

    // An image in the app's assets.
    public static ImageSource Asset(string assetName) => InvokeUri(Android.Net.Uri.Parse("file:///android_asset/" + assetName));
}
