// Stand-in for the Android platform on this machine: a channel bytes are written to (a library such as Mp4parser writes its output through it).
namespace Java.Nio.Channels;

public interface IWritableByteChannel
{
    // Writes the buffer's remaining bytes; returns how many.
    int Write(ByteBuffer src);
}
