// Stand-in for the Android platform on this machine: the channel of an open file; closing it closes the file.
namespace Java.Nio.Channels;

public class FileChannel : Java.Lang.Object, IWritableByteChannel
{
    private readonly Stream stream;

    internal FileChannel(Stream stream)
    {
        this.stream = stream;
    }

    public int Write(ByteBuffer src)
    {
        var bytes = src.TakeRemaining();
        stream.Write(bytes);
        stream.Flush();
        return bytes.Length;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            stream.Dispose();
        }

        base.Dispose(disposing);
    }
}
