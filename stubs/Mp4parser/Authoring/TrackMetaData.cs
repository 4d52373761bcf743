// Stand-in for Mp4parser on this machine: a track's facts: its timescale (units per second).
namespace Com.Googlecode.Mp4parser.Authoring;

public class TrackMetaData : Java.Lang.Object
{
    internal TrackMetaData(long timescale)
    {
        Timescale = timescale;
    }

    public long Timescale { get; }
}
