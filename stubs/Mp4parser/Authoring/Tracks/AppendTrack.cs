// Stand-in for Mp4parser on this machine: tracks played one after the other, as one track; the build here writes a single one (a cut of one track).
namespace Com.Googlecode.Mp4parser.Authoring.Tracks;

public class AppendTrack : Java.Lang.Object, ITrack, ISourcedTrack
{
    private readonly ITrack[] tracks;

    public AppendTrack(params ITrack[] tracks)
    {
        this.tracks = tracks.Length > 0 ? tracks : throw new ArgumentException("No track to append.", nameof(tracks));
    }

    public TrackMetaData TrackMetaData => tracks[0].TrackMetaData;

    TrackSource ISourcedTrack.Source => tracks.Length == 1 && tracks[0] is ISourcedTrack sourced
        ? sourced.Source
        : throw new NotSupportedException("Mp4parser here writes one track cut, not several appended.");

    public long[] GetSyncSamples()
    {
        if (tracks.All(t => t.GetSyncSamples() == null))
        {
            return null;
        }

        var sync = new List<long>();
        long before = 0;
        foreach (var track in tracks)
        {
            var count = track.GetSampleDurations().Length;
            sync.AddRange((track.GetSyncSamples() ?? Enumerable.Range(1, count).Select(n => (long)n).ToArray()).Select(s => s + before));
            before += count;
        }

        return sync.ToArray();
    }

    public long[] GetSampleDurations() => tracks.SelectMany(t => t.GetSampleDurations()).ToArray();
}
