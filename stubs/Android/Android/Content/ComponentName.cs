// Stand-in for the Android platform on this machine: names the component (package and class) that takes an intent.
namespace Android.Content;

public sealed class ComponentName : Java.Lang.Object
{
    internal ComponentName(string package, string className)
    {
        Package = package;
        ClassName = className;
    }

    internal string Package { get; }

    internal string ClassName { get; }
}
