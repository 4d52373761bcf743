// Stand-in for Mp4parser on this machine: a movie: its tracks.
namespace Com.Googlecode.Mp4parser.Authoring;

public class Movie : Java.Lang.Object
{
    internal Movie(IList<ITrack> tracks)
    {
        Tracks = tracks;
    }

    public IList<ITrack> Tracks { get; set; }

    public void AddTrack(ITrack nuTrack) => Tracks.Add(nuTrack);
}
