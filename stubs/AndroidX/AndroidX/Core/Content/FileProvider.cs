// Stand-in for AndroidX on this machine: content Uris for the app's files, to hand to another app (a camera); the Uri's path is the file's absolute path, so the ContentResolver opens the file.
using Android.Content;

namespace AndroidX.Core.Content;

public class FileProvider : Java.Lang.Object
{
    public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        => Android.Net.Uri.Parse($"content://{authority}{new System.Uri(file.AbsolutePath).AbsolutePath}");
}
