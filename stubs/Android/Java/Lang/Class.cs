// Stand-in for the Android platform on this machine: the class of an object, for its class loader.
namespace Java.Lang;

public sealed class Class : Object
{
    internal Class()
    {
    }

    public ClassLoader ClassLoader => new();
}
