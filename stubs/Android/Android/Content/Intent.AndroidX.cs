// Stand-in for the Android platform on this machine: an intent's MIME type and its Uri extras (a camera's output, as AndroidX's contracts and the app's pickers give them).
namespace Android.Content;

public partial class Intent
{
    private readonly Dictionary<string, Android.Net.Uri> uriExtras = new();

    public string Type { get; private set; }

    public Intent SetType(string type)
    {
        Type = type;
        return this;
    }

    // On Android the parameter is a Parcelable, which a Uri is; the stand-in's Uri is not one.
    public Intent PutExtra(string name, Android.Net.Uri value)
    {
        uriExtras[name] = value;
        return this;
    }

    public Java.Lang.Object GetParcelableExtra(string name) => uriExtras.TryGetValue(name, out var value) ? value : null;
}
