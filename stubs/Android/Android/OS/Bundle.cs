// Stand-in for the Android platform on this machine: a map of extras and saved state, keyed by name.
namespace Android.OS;

public sealed class Bundle : Java.Lang.Object
{
    private readonly Dictionary<string, object> values = new();

    public bool ContainsKey(string key) => values.ContainsKey(key);

    public void PutString(string key, string value) => values[key] = value;

    public void PutInt(string key, int value) => values[key] = value;

    public void PutLong(string key, long value) => values[key] = value;

    public void PutBoolean(string key, bool value) => values[key] = value;

    public void PutBundle(string key, Bundle value) => values[key] = value;

    public string GetString(string key) => values.TryGetValue(key, out var value) ? value as string : null;

    public string GetString(string key, string defaultValue) => GetString(key) ?? defaultValue;

    public int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var value) && value is int i ? i : defaultValue;

    public long GetLong(string key, long defaultValue = 0) => values.TryGetValue(key, out var value) && value is long l ? l : defaultValue;

    public Bundle GetBundle(string key) => values.TryGetValue(key, out var value) ? value as Bundle : null;

    public bool GetBoolean(string key, bool defaultValue = false) => values.TryGetValue(key, out var value) && value is bool b ? b : defaultValue;
}
