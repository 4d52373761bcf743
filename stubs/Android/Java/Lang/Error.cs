// Stand-in for the Android platform on this machine: java.lang.Error.
namespace Java.Lang;

public class Error : Throwable
{
    public Error(string message) : base(message)
    {
    }
}
