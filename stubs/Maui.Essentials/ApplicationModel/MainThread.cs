// Stand-in for Microsoft.Maui.Essentials on this machine: the main thread is the Android stand-in's main looper when the host runs one; otherwise the caller's thread runs the action.
using Android.OS;

namespace Microsoft.Maui.ApplicationModel;

public static class MainThread
{
    public static bool IsMainThread => Looper.MainLooper == null || Looper.MyLooper() == Looper.MainLooper;

    public static void BeginInvokeOnMainThread(Action action)
    {
        if (IsMainThread)
        {
            action();
        }
        else
        {
            new Handler(Looper.MainLooper).Post(action);
        }
    }
}
