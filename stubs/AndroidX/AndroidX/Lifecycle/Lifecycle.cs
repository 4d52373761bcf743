// Stand-in for AndroidX on this machine: the state of something with a lifecycle (a fragment), which results wait on.
namespace AndroidX.Lifecycle;

public interface ILifecycleOwner
{
    Lifecycle Lifecycle { get; }
}

public abstract class Lifecycle : Java.Lang.Object
{
    public abstract State CurrentState { get; }

    public enum State
    {
        Destroyed,
        Initialized,
        Created,
        Started,
        Resumed,
    }
}
