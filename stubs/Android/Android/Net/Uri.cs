// Stand-in for the Android platform on this machine: a URI kept as its text, with the parts the app reads.
namespace Android.Net;

public sealed class Uri : Java.Lang.Object
{
    private readonly string text;

    private Uri(string text)
    {
        this.text = text;
    }

    public static Uri Parse(string uriString) => new(uriString);

    // An opaque URI such as package:be.example (fragment after #).
    public static Uri FromParts(string scheme, string ssp, string fragment) => new($"{scheme}:{ssp}{(fragment == null ? string.Empty : "#" + fragment)}");

    public static Uri FromFile(Java.IO.File file) => new(new System.Uri(file.AbsolutePath).AbsoluteUri);

    // The decoded path: after the scheme and authority, before the query or fragment; null for an opaque URI such as mailto:.
    public string Path
    {
        get
        {
            var colon = text.IndexOf(':');
            var firstMark = text.IndexOfAny(new[] { '/', '?', '#' });
            var hasScheme = colon > 0 && (firstMark < 0 || colon < firstMark);
            var rest = hasScheme ? text[(colon + 1)..] : text;
            if (hasScheme && !rest.StartsWith('/'))
            {
                return null;
            }

            if (rest.StartsWith("//"))
            {
                var pathStart = rest.IndexOfAny(new[] { '/', '?', '#' }, 2);
                rest = pathStart < 0 ? string.Empty : rest[pathStart..];
            }

            var end = rest.IndexOfAny(new[] { '?', '#' });
            rest = end < 0 ? rest : rest[..end];
            return rest.Length == 0 ? null : System.Uri.UnescapeDataString(rest);
        }
    }

    // The host of a hierarchical URI (scheme://host/...), null for none.
    public string Host => System.Uri.TryCreate(text, UriKind.Absolute, out var uri) && text.Contains("://") && uri.Host.Length > 0 ? uri.Host : null;

    public string Scheme
    {
        get
        {
            var colon = text.IndexOf(':');
            var mark = text.IndexOfAny(new[] { '/', '?', '#' });
            return colon > 0 && (mark < 0 || colon < mark) ? text[..colon] : null;
        }
    }

    public override string ToString() => text;

    // Builds a URI from its parts; here its path.
    public sealed class Builder : Java.Lang.Object
    {
        private string path = string.Empty;

        public Builder Path(string path)
        {
            this.path = path;
            return this;
        }

        public Uri Build() => new(path);
    }
}
