// Stand-in for Mp4parser on this machine: the samples fromSample (included) to toSample (excluded) of a track.
namespace Com.Googlecode.Mp4parser.Authoring.Tracks;

public class CroppedTrack : Java.Lang.Object, ITrack, ISourcedTrack
{
    private readonly ITrack origTrack;
    private readonly int fromSample;
    private readonly int toSample;

    public CroppedTrack(ITrack origTrack, long fromSample, long toSample)
    {
        var count = origTrack.GetSampleDurations().Length;
        if (fromSample < 0 || fromSample > toSample || toSample > count)
        {
            throw new ArgumentOutOfRangeException(nameof(fromSample), $"Samples {fromSample} to {toSample} are not within the track's {count}.");
        }

        this.origTrack = origTrack;
        this.fromSample = (int)fromSample;
        this.toSample = (int)toSample;
    }

    public TrackMetaData TrackMetaData => origTrack.TrackMetaData;

    TrackSource ISourcedTrack.Source
    {
        get
        {
            // Cropping a track that carries no source fails here once its source is asked for,
            // while Mp4parser's CroppedTrack wraps any track.
            var source = (origTrack as ISourcedTrack ?? throw new NotSupportedException("Mp4parser here crops the tracks it read.")).Source;
            var durations = origTrack.GetSampleDurations();
            double Time(int sample) => source.Start + ((double)durations.Take(sample).Sum() / TrackMetaData.Timescale);
            return source with { Start = Time(fromSample), End = Time(toSample) };
        }
    }

    public long[] GetSyncSamples() => origTrack.GetSyncSamples()?.Where(s => s > fromSample && s <= toSample).Select(s => s - fromSample).ToArray();

    public long[] GetSampleDurations() => origTrack.GetSampleDurations()[fromSample..toSample];
}
