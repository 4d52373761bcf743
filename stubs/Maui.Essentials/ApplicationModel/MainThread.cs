// Stand-in for Microsoft.Maui.Essentials on this machine: the host has no UI thread of its own, so the caller's thread runs the action.
namespace Microsoft.Maui.ApplicationModel;

public static class MainThread
{
    public static void BeginInvokeOnMainThread(Action action) => action();
}
