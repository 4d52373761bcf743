// Stand-in for Microsoft.Maui.Essentials on this machine: the versions launched so far, kept in the preferences; the current one is the app's (its manifest's version name) or the running program's.
using System.Reflection;
using Microsoft.Maui.Storage;

namespace Microsoft.Maui.ApplicationModel;

public static class VersionTracking
{
    private const string VersionsKey = "VersionTracking.Versions";

    private static (string Folder, List<string> Versions) previous;

    // The app's version name from its manifest, or the running program's version.
    public static string CurrentVersion => Android.App.ActivityThread.Manifest?.VersionName ?? (Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 0, 0, 0)).ToString();

    public static bool IsFirstLaunchEver => PreviousVersions.Count == 0;

    // The versions launched before this launch, read once for the app's data folder so that a launch keeps its answers after Track.
    private static List<string> PreviousVersions
    {
        get
        {
            if (previous.Folder != FileSystem.AppDataDirectory)
            {
                previous = (FileSystem.AppDataDirectory, Preferences.Default.Get(VersionsKey, new List<string>()));
            }

            return previous.Versions;
        }
    }

    public static bool IsFirstLaunchForVersion(string version) => version == CurrentVersion && !PreviousVersions.Contains(version);

    public static void Track()
    {
        if (!PreviousVersions.Contains(CurrentVersion))
        {
            Preferences.Default.Set(VersionsKey, PreviousVersions.Append(CurrentVersion).ToList());
        }
    }
}
