// Stand-in for Mp4parser on this machine: a track of a movie, as its samples' durations (in its timescale) and its sync samples (numbered from 1; null when every sample is one).
namespace Com.Googlecode.Mp4parser.Authoring;

public interface ITrack
{
    TrackMetaData TrackMetaData { get; }

    long[] GetSyncSamples();

    long[] GetSampleDurations();
}

// What a track is cut from: a stream of a file, from start to end (in seconds); the builder hands it to ffmpeg.
internal sealed record TrackSource(string File, int Stream, double Start, double End);

internal interface ISourcedTrack
{
    TrackSource Source { get; }
}
