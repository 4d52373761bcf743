// Stand-in for the Android platform on this machine: a .NET peer of a Java object, which generated binding interfaces extend.
namespace Java.Interop;

public interface IJavaPeerable
{
}
