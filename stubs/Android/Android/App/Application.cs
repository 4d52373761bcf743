// Stand-in for the Android platform on this machine: the app's application object, whose context the app reaches from anywhere; it tells those registered of activities resuming.
using Android.Content;
using Android.Runtime;

namespace Android.App;

public class Application : Context
{
    private static Context context;

    public Application()
    {
        context = this;
    }

    protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
        context = this;
    }

    // The Application the host created, or a plain one until it does.
    public static Context Context => context ??= new Application();

    public override Context ApplicationContext => this;

    public virtual void OnCreate()
    {
    }

    private readonly List<IActivityLifecycleCallbacks> lifecycleCallbacks = new();

    public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => lifecycleCallbacks.Add(callback);

    public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => lifecycleCallbacks.Remove(callback);

    internal void DispatchActivityResumed(Activity activity) => lifecycleCallbacks.ToList().ForEach(c => c.OnActivityResumed(activity));

    // Told of the app's activities coming to the front.
    public interface IActivityLifecycleCallbacks
    {
        void OnActivityResumed(Activity activity);
    }
}
