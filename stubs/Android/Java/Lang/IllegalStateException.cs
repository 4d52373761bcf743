// Stand-in for the Android platform on this machine: thrown when an object is used in a state that does not allow it.
namespace Java.Lang;

public class IllegalStateException : Throwable
{
    public IllegalStateException(string message) : base(message)
    {
    }
}
