// Stand-in for Mp4parser on this machine: where a movie is read from.
namespace Com.Googlecode.Mp4parser;

public interface IDataSource
{
}
