// Stand-in for Mp4parser on this machine: a track of an MP4 file, its samples as ffprobe lists the stream's packets (decode order).
namespace Com.Googlecode.Mp4parser.Authoring;

internal sealed class Mp4TrackImpl : Java.Lang.Object, ITrack, ISourcedTrack
{
    private readonly long[] durations;
    private readonly long[] syncSamples;

    public Mp4TrackImpl(string file, int stream, long timescale, long[] durations, long[] syncSamples)
    {
        this.durations = durations;
        this.syncSamples = syncSamples;
        TrackMetaData = new TrackMetaData(timescale);
        Source = new TrackSource(file, stream, 0, (double)durations.Sum() / timescale);
    }

    public TrackMetaData TrackMetaData { get; }

    public TrackSource Source { get; }

    public long[] GetSyncSamples() => syncSamples;

    public long[] GetSampleDurations() => durations;
}
