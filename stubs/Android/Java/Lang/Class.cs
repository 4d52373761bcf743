// Stand-in for the Android platform on this machine: the class of an object, for its class loader.
namespace Java.Lang;

public sealed class Class : Object
{
    internal Class()
    {
    }

    private Class(Type type)
    {
        Name = type.FullName;
    }

    // The class's name (here the .NET type's full name).
    public string Name { get; }

    public static Class FromType(Type type) => new(type);

    public ClassLoader ClassLoader => new();
}
