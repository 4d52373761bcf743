// Stand-in for Mp4parser on this machine (its iso parser): a built MP4 file, written to a channel.
using Java.Nio.Channels;

namespace Com.Coremedia.Iso.Boxes;

public interface IContainer
{
    void WriteContainer(IWritableByteChannel writableByteChannel);
}
