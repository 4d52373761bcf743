// Stand-in for the Android platform on this machine: the app's application object, whose context the app reaches from anywhere.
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
}
