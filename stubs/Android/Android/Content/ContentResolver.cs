// Stand-in for the Android platform on this machine: opens the content a URI names; here that is a file (a file: URI, a plain path or an item of the phone's media store).
namespace Android.Content;

public partial class ContentResolver : Java.Lang.Object
{
    public Stream OpenInputStream(Android.Net.Uri uri) => System.IO.File.OpenRead(FileOf(uri));
}
