// Stand-in for Mp4parser on this machine: a movie file to read.
namespace Com.Googlecode.Mp4parser;

public class FileDataSourceViaHeapImpl : Java.Lang.Object, IDataSource
{
    public FileDataSourceViaHeapImpl(string f)
    {
        File = System.IO.File.Exists(f) ? Path.GetFullPath(f) : throw new FileNotFoundException($"{f} (No such file or directory)", f);
    }

    internal string File { get; }
}
