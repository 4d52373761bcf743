// Stand-in for the Android platform on this machine: a file path.
namespace Java.IO;

public class File : Java.Lang.Object
{
    private readonly string path;

    public File(string pathname)
    {
        path = pathname;
    }

    public string AbsolutePath => System.IO.Path.GetFullPath(path);
}
