// Stand-in for the Android platform on this machine: names the Java type or method a generated binding stands for (its Java name, signature and connector); nothing here reads it, as there is no Java to bind.
namespace Android.Runtime;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field)]
public sealed class RegisterAttribute : Attribute
{
    public RegisterAttribute(string name, string signature, string connector)
    {
    }
}

// A .NET object that stands for a Java one.
public interface IJavaObject
{
}
