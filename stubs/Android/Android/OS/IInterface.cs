// Stand-in for the Android platform on this machine: the base of a bound service interface (AIDL), which a generated binding extends.
namespace Android.OS;

public interface IInterface : Android.Runtime.IJavaObject, IDisposable, Java.Interop.IJavaPeerable
{
}
