// Stand-in for the Android platform on this machine: a map of keys to values (the permissions answer of AndroidX's RequestMultiplePermissions).
namespace Java.Util;

public class LinkedHashMap : Java.Lang.Object
{
    private readonly Dictionary<object, object> values = new();

    // The value the key had, or null.
    public object Put(object key, object value)
    {
        var previous = Get(key);
        values[key] = value;
        return previous;
    }

    public object Get(object key) => values.TryGetValue(key, out var value) ? value : null;
}
