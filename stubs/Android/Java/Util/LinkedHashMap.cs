// Stand-in for the Android platform on this machine: a map that keeps its entries in the order they were put (a contract's result such as the permissions asked and whether each was granted).
namespace Java.Util;

public class LinkedHashMap : Java.Lang.Object
{
    private readonly List<KeyValuePair<Java.Lang.Object, Java.Lang.Object>> entries = new();

    // Returns the value the key had, or null.
    public Java.Lang.Object Put(Java.Lang.Object key, Java.Lang.Object value)
    {
        var index = entries.FindIndex(entry => Equals(entry.Key, key));
        if (index < 0)
        {
            entries.Add(new(key, value));
            return null;
        }

        var previous = entries[index].Value;
        entries[index] = new(key, value);
        return previous;
    }
}
