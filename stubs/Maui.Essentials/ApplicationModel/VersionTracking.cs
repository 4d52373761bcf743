// Stand-in for Microsoft.Maui.Essentials on this machine: the versions launched so far, kept in the preferences; the current one is the running program's.
using System.Reflection;
using Microsoft.Maui.Storage;

namespace Microsoft.Maui.ApplicationModel;

public static class VersionTracking
{
    private const string VersionsKey = "VersionTracking.Versions";

    // The versions launched before this launch, read once so that a launch keeps its answers after Track.
    private static readonly Lazy<List<string>> PreviousVersions = new(() => Preferences.Default.Get(VersionsKey, new List<string>()));

    public static string CurrentVersion { get; } = (Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 0, 0, 0)).ToString();

    public static bool IsFirstLaunchEver => PreviousVersions.Value.Count == 0;

    public static bool IsFirstLaunchForVersion(string version) => version == CurrentVersion && !PreviousVersions.Value.Contains(version);

    public static void Track()
    {
        if (!PreviousVersions.Value.Contains(CurrentVersion))
        {
            Preferences.Default.Set(VersionsKey, PreviousVersions.Value.Append(CurrentVersion).ToList());
        }
    }
}
