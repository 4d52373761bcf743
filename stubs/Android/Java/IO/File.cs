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

    public bool Exists() => System.IO.File.Exists(path) || Directory.Exists(path);

    // Creates the empty file; false when it is there already.
    public bool CreateNewFile()
    {
        if (Exists())
        {
            return false;
        }

        System.IO.File.Create(path).Dispose();
        return true;
    }
}
