// Stand-in for Microsoft.Maui.Essentials on this machine: a key/value store kept as one JSON file in the app data folder.
using System.Text.Json;

namespace Microsoft.Maui.Storage;

internal sealed class JsonFileStore
{
    private readonly object gate = new();
    private readonly string fileName;
    private readonly bool ownerOnly;

    public JsonFileStore(string fileName, bool ownerOnly)
    {
        this.fileName = fileName;
        this.ownerOnly = ownerOnly;
    }

    private string FilePath => Path.Combine(FileSystem.AppDataDirectory, fileName);

    public bool TryGet<T>(string key, out T value)
    {
        lock (gate)
        {
            var found = Load().TryGetValue(key, out var element);
            value = found ? element.Deserialize<T>() : default;
            return found;
        }
    }

    public bool ContainsKey(string key)
    {
        lock (gate)
        {
            return Load().ContainsKey(key);
        }
    }

    public void Set<T>(string key, T value)
    {
        lock (gate)
        {
            var values = Load();
            if (value == null)
            {
                values.Remove(key);
            }
            else
            {
                values[key] = JsonSerializer.SerializeToElement(value);
            }
            Save(values);
        }
    }

    public bool Remove(string key)
    {
        lock (gate)
        {
            var values = Load();
            var removed = values.Remove(key);
            if (removed)
            {
                Save(values);
            }
            return removed;
        }
    }

    private Dictionary<string, JsonElement> Load() =>
        File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
            : new Dictionary<string, JsonElement>();

    private void Save(Dictionary<string, JsonElement> values)
    {
        var path = FilePath;
        var temporary = path + ".tmp";
        File.WriteAllText(temporary, JsonSerializer.Serialize(values));
        // Values are written unencrypted and, outside Windows, only limited to the owner's read
        // and write; MAUI's SecureStorage instead encrypts them, on Android through the Keystore.
        if (ownerOnly && !OperatingSystem.IsWindows())
        {
            File.SetUnixFileMode(temporary, UnixFileMode.UserRead | UnixFileMode.UserWrite);
        }
        File.Move(temporary, path, true);
    }
}
