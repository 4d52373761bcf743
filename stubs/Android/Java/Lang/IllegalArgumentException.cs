// Stand-in for the Android platform on this machine: thrown for an argument the platform rejects.
namespace Java.Lang;

public class IllegalArgumentException : Throwable
{
    public IllegalArgumentException(string message) : base(message)
    {
    }
}
