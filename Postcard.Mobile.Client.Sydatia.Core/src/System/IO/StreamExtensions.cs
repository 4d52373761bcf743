/*
 * Adds a CopyToAsync overload without a buffer-size parameter. It passes 81920 as the buffer size
 * to the stream's own method.
 */
using System.Threading.Tasks;

namespace System.IO
{
    public static class StreamExtensions
    {
        [System.Diagnostics.DebuggerStepThrough]
        public static Task CopyToAsync(this Stream source, Stream destination, System.Threading.CancellationToken cancellationToken)
        {
            return source.CopyToAsync(destination, 81920, cancellationToken);
        }
    }
}
