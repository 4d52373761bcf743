// Stand-in for the Android platform on this machine: marks a method whose value Java reads as a static field (a Parcelable's CREATOR).
namespace Java.Interop;

[AttributeUsage(AttributeTargets.Method)]
public sealed class ExportFieldAttribute : Attribute
{
    public ExportFieldAttribute(string name)
    {
        Name = name;
    }

    public string Name { get; }
}
