// Stand-in for the Android platform on this machine: an unchecked Java exception.
namespace Java.Lang;

public class RuntimeException : Throwable
{
    public RuntimeException(string message) : base(message)
    {
    }
}
