// Stand-in for the Android platform on this machine: posts work to a looper's queue.
namespace Android.OS;

public class Handler : Java.Lang.Object
{
    private readonly Looper looper;

    public Handler()
        : this(Looper.MyLooper() ?? Looper.MainLooper)
    {
    }

    public Handler(Looper looper)
    {
        this.looper = looper ?? throw new Java.Lang.IllegalStateException("Can't create handler inside thread that has not called Looper.prepare()");
    }

    public Looper Looper => looper;

    public bool Post(Action action)
    {
        looper.Enqueue(action, 0);
        return true;
    }

    public bool PostDelayed(Action action, long delayMillis)
    {
        looper.Enqueue(action, delayMillis);
        return true;
    }
}
