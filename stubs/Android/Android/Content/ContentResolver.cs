// Stand-in for the Android platform on this machine: opens the content a URI names; here that is a file (a file: URI or a plain path).
namespace Android.Content;

public partial class ContentResolver : Java.Lang.Object
{
    public Stream OpenInputStream(Android.Net.Uri uri) => System.IO.File.OpenRead(uri.Path);
}
