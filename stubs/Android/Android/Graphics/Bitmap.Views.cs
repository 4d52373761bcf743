// Stand-in for the Android platform on this machine: a bitmap's encoding to a stream on the thread pool.
namespace Android.Graphics;

public sealed partial class Bitmap
{
    public Task<bool> CompressAsync(CompressFormat format, int quality, Stream stream) => Task.Run(() => Compress(format, quality, stream));
}
