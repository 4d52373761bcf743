// Stand-in for the Android platform on this machine: writes a file (created, or emptied when it was there), here through its channel.
using Java.Nio.Channels;

namespace Java.IO;

public class FileOutputStream : Java.Lang.Object
{
    private readonly FileStream stream;

    public FileOutputStream(string name)
    {
        stream = new FileStream(name, FileMode.Create, FileAccess.Write);
        Channel = new FileChannel(stream);
    }

    public FileChannel Channel { get; }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            stream.Dispose();
        }

        base.Dispose(disposing);
    }
}
