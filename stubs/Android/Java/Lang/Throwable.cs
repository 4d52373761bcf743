// Stand-in for the Android platform on this machine: the base of the Java exceptions the platform throws (Exception and RuntimeException between are left out).
namespace Java.Lang;

public class Throwable : System.Exception
{
    public Throwable(string message) : base(message)
    {
    }
}
