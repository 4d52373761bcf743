// Stand-in for ReactiveUI's Android scheduler on this machine: runs work on a looper through a Handler; the host makes one on the main looper RxApp.MainThreadScheduler, as ReactiveUI does on Android.
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using Android.OS;

namespace ReactiveUI;

public class HandlerScheduler : IScheduler
{
    private readonly Handler handler;

    public HandlerScheduler(Handler handler)
    {
        this.handler = handler;
    }

    public DateTimeOffset Now => DateTimeOffset.Now;

    // Work scheduled from the looper's own thread runs at once, as ReactiveUI's Android scheduler does.
    public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
    {
        if (Looper.MyLooper() == handler.Looper)
        {
            return action(this, state);
        }

        return Schedule(state, TimeSpan.Zero, action);
    }

    public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
    {
        var inner = new SerialDisposable();
        var cancelled = false;
        handler.PostDelayed(() =>
        {
            if (!cancelled)
            {
                inner.Disposable = action(this, state);
            }
        }, (long)Math.Max(0, dueTime.TotalMilliseconds));
        return new CompositeDisposable(inner, Disposable.Create(() => cancelled = true));
    }

    public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action) => Schedule(state, dueTime - Now, action);
}
