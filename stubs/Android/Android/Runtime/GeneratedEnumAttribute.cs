// Stand-in for the Android platform on this machine: marks a parameter whose Java int the binding gives as an enum.
namespace Android.Runtime;

[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
public sealed class GeneratedEnumAttribute : Attribute
{
}
