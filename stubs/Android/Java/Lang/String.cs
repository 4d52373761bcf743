// Stand-in for the Android platform on this machine: java.lang.String, a plain text as a Java object; equal to any other with the same characters.
using System.Collections;

namespace Java.Lang;

public sealed class String : Object, ICharSequence
{
    private readonly string value;

    public String(string original)
    {
        value = original ?? string.Empty;
    }

    public IEnumerator<char> GetEnumerator() => value.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public override bool Equals(object obj) => obj is String other && other.value == value;

    public override int GetHashCode() => value.GetHashCode();

    public override string ToString() => value;
}
