// Stand-in for Xamarin.Essentials on this machine (its served build throws for device features): its main thread is the one of Microsoft.Maui.Essentials' stand-in.
namespace Xamarin.Essentials;

public static class MainThread
{
    public static void BeginInvokeOnMainThread(Action action) => Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(action);
}
