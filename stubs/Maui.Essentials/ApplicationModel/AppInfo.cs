// Stand-in for Microsoft.Maui.Essentials on this machine: the app's package name is its manifest's, or the name of the program that runs it.
using System.Reflection;

namespace Microsoft.Maui.ApplicationModel;

public static class AppInfo
{
    public static string PackageName => Android.App.ActivityThread.Manifest?.Package ?? (Assembly.GetEntryAssembly()?.GetName().Name ?? "postcard").ToLowerInvariant();
}
