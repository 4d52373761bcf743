// Stand-in for Microsoft.Maui.Essentials on this machine: preferences kept in preferences.json in the app data folder.
namespace Microsoft.Maui.Storage;

public static class Preferences
{
    private static readonly JsonFileStore Store = new("preferences.json", false);

    public static IPreferences Default { get; } = new FilePreferences();

    public static string Get(string key, string defaultValue) => Default.Get(key, defaultValue);

    public static bool Get(string key, bool defaultValue) => Default.Get(key, defaultValue);

    public static void Set(string key, string value) => Default.Set(key, value);

    public static void Set(string key, bool value) => Default.Set(key, value);

    public static bool ContainsKey(string key) => Store.ContainsKey(key);

    public static void Remove(string key) => Store.Remove(key);

    private sealed class FilePreferences : IPreferences
    {
        /// <summary>
        /// Any type JSON can hold is kept here, unlike MAUI, which throws NotSupportedException for
        /// types other than its primitives.
        /// </summary>
        public T Get<T>(string key, T defaultValue) => Store.TryGet(key, out T value) ? value : defaultValue;

        public void Set<T>(string key, T value) => Store.Set(key, value);
    }
}
