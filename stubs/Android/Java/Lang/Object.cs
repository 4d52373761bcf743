// Stand-in for the Android platform on this machine: the base of the Java-backed types, a plain .NET object here.
using Android.Runtime;

namespace Java.Lang;

public class Object : IDisposable
{
    public Object()
    {
    }

    // On Android this wraps an existing Java object; there is no Java here, so nothing is kept.
    public Object(IntPtr handle, JniHandleOwnership transfer)
    {
    }

    public Class Class => new();

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
    }
}
