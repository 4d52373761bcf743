using System.Runtime.CompilerServices;

namespace Postcard.Tests;

/// <summary>The tests run the app's code with folders of their own: a home, data and temporary folder under the system's temporary folder, never the user's.</summary>
internal static class TestFolders
{
    [ModuleInitializer]
    internal static void GiveTheAppFoldersOfItsOwn()
    {
        var root = Directory.CreateTempSubdirectory("postcard-tests-").FullName;
        var home = Path.Combine(root, "home");
        Directory.CreateDirectory(Path.Combine(home, "Documents"));
        Directory.CreateDirectory(Path.Combine(home, ".config"));
        Directory.CreateDirectory(Path.Combine(home, ".local", "share"));
        Environment.SetEnvironmentVariable("HOME", home);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, ".config"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(home, ".local", "share"));
        Environment.SetEnvironmentVariable("POSTCARD_APP_DATA", Path.Combine(root, "data"));
        AppDomain.CurrentDomain.ProcessExit += (_, _) => Directory.Delete(root, true);
    }
}
