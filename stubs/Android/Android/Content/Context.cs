// Stand-in for the Android platform on this machine: the context views and services are made in.
namespace Android.Content;

public abstract class Context : Java.Lang.Object
{
    public virtual ContentResolver ContentResolver { get; } = new();
}
