// Stand-in for Microsoft.Maui.Essentials on this machine: the app data folder, under the user's local app data unless POSTCARD_APP_DATA or the host says otherwise.
namespace Microsoft.Maui.Storage;

public static class FileSystem
{
    private static string appDataDirectory = Environment.GetEnvironmentVariable("POSTCARD_APP_DATA")
        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Postcard");

    public static string AppDataDirectory
    {
        get => Directory.CreateDirectory(appDataDirectory).FullName;
        set => appDataDirectory = value;
    }
}
