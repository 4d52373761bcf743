// Stand-in for the Android platform on this machine: thrown when an index or a range lies outside what it indexes.
namespace Java.Lang;

public class IndexOutOfBoundsException : Throwable
{
    public IndexOutOfBoundsException(string message) : base(message)
    {
    }
}
