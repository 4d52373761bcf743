// Stand-in for Mp4parser on this machine: builds an MP4 file of a movie's tracks: ffmpeg copies each track's cut (its streams unchanged, no re-encoding) into one file, written to the channel.
using System.Globalization;
using Com.Coremedia.Iso.Boxes;
using Java.Nio;
using Java.Nio.Channels;

namespace Com.Googlecode.Mp4parser.Authoring.Builder;

public class DefaultMp4Builder : Java.Lang.Object
{
    public IContainer Build(Movie movie)
        => new Mp4File(movie.Tracks.Select(t => (t as ISourcedTrack ?? throw new NotSupportedException("Mp4parser here builds the tracks it read.")).Source).ToList());

    private sealed class Mp4File : Java.Lang.Object, IContainer
    {
        private readonly IReadOnlyList<TrackSource> tracks;

        public Mp4File(IReadOnlyList<TrackSource> tracks)
        {
            this.tracks = tracks;
        }

        // One input per track, read from its start for its length; each output stream is that input's track.
        public void WriteContainer(IWritableByteChannel writableByteChannel)
        {
            var output = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid():N}.mp4");
            var arguments = new List<string> { "-v", "error", "-y" };
            foreach (var track in tracks)
            {
                arguments.AddRange(new[] { "-ss", Seconds(track.Start), "-t", Seconds(track.End - track.Start), "-i", track.File });
            }

            for (var i = 0; i < tracks.Count; i++)
            {
                arguments.AddRange(new[] { "-map", $"{i}:{tracks[i].Stream}" });
            }

            arguments.AddRange(new[] { "-c", "copy", "-f", "mp4", output });
            try
            {
                Ffmpeg.Run("ffmpeg", arguments);
                writableByteChannel.Write(ByteBuffer.Wrap(File.ReadAllBytes(output)));
            }
            finally
            {
                File.Delete(output);
            }
        }

        private static string Seconds(double seconds) => seconds.ToString("0.######", CultureInfo.InvariantCulture);
    }
}
