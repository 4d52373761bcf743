// Stand-in for the Android platform on this machine: a thread's message queue; the main looper runs when the host pumps it, on the host's thread.
namespace Android.OS;

public sealed class Looper : Java.Lang.Object
{
    [ThreadStatic]
    private static Looper current;

    private readonly object gate = new();
    private readonly List<(long Due, long Order, Action Action)> queue = new();
    private long order;

    private Looper(Thread thread)
    {
        Thread = thread;
    }

    public static Looper MainLooper { get; private set; }

    public Thread Thread { get; }

    public static Looper MyLooper() => current;

    // Makes the calling thread the main thread: its looper and a synchronization context that posts to it, as the app's main thread has on Android.
    public static void PrepareMainLooper()
    {
        current = MainLooper = new Looper(System.Threading.Thread.CurrentThread);
        SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(MainLooper));
    }

    // Stops the looper: its waiting messages are dropped; the main looper's end is the end of the app's process.
    public void Quit()
    {
        lock (gate)
        {
            queue.Clear();
        }

        if (SynchronizationContext.Current is LooperSynchronizationContext context && context.Looper == this)
        {
            SynchronizationContext.SetSynchronizationContext(null);
        }

        if (current == this)
        {
            current = null;
        }

        if (MainLooper == this)
        {
            MainLooper = null;
        }
    }

    // Messages due at or after the given uptime (Environment.TickCount64), kept in due then posting order.
    internal void Enqueue(Action action, long delayMillis)
    {
        lock (gate)
        {
            queue.Add((Environment.TickCount64 + System.Math.Max(0, delayMillis), order++, action));
        }
    }

    // Milliseconds until the next waiting message is due (0 when one is due now), or null when none waits.
    public long? NextDueIn
    {
        get
        {
            lock (gate)
            {
                return queue.Count == 0 ? null : System.Math.Max(0, queue.Min(m => m.Due) - Environment.TickCount64);
            }
        }
    }

    // Runs the messages that are due, in order, until none is; returns how many ran. The host calls it on the looper's thread.
    public int RunDueMessages()
    {
        var ran = 0;
        while (true)
        {
            Action next;
            lock (gate)
            {
                var now = Environment.TickCount64;
                var index = -1;
                for (var i = 0; i < queue.Count; i++)
                {
                    if (queue[i].Due <= now && (index < 0 || (queue[i].Due, queue[i].Order).CompareTo((queue[index].Due, queue[index].Order)) < 0))
                    {
                        index = i;
                    }
                }

                if (index < 0)
                {
                    return ran;
                }

                next = queue[index].Action;
                queue.RemoveAt(index);
            }

            next();
            ran++;
        }
    }

    private sealed class LooperSynchronizationContext : SynchronizationContext
    {
        private readonly Looper looper;

        public LooperSynchronizationContext(Looper looper)
        {
            this.looper = looper;
        }

        public Looper Looper => looper;

        public override void Post(SendOrPostCallback d, object state) => looper.Enqueue(() => d(state), 0);

        public override void Send(SendOrPostCallback d, object state)
        {
            if (System.Threading.Thread.CurrentThread == looper.Thread)
            {
                d(state);
                return;
            }

            using var done = new ManualResetEventSlim();
            looper.Enqueue(() =>
            {
                try
                {
                    d(state);
                }
                finally
                {
                    done.Set();
                }
            }, 0);
            done.Wait();
        }

        public override SynchronizationContext CreateCopy() => this;
    }
}
