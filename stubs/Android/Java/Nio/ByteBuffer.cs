// Stand-in for the Android platform on this machine: bytes with a position, as a channel writes them.
namespace Java.Nio;

public sealed class ByteBuffer : Java.Lang.Object
{
    private readonly byte[] array;
    private int position;

    private ByteBuffer(byte[] array)
    {
        this.array = array;
    }

    public static ByteBuffer Wrap(byte[] array) => new(array);

    // The bytes from the position to the end; the position moves past them.
    internal ReadOnlySpan<byte> TakeRemaining()
    {
        var remaining = array.AsSpan(position);
        position = array.Length;
        return remaining;
    }
}
