// Stand-in for the Android platform on this machine: what to start (an activity or receiver class, or an action on a URI), with its flags and extras.
using Android.OS;

namespace Android.Content;

public partial class Intent : Java.Lang.Object
{
    public const string ActionView = "android.intent.action.VIEW";

    private Bundle extras;

    public Intent(Context packageContext, Type type)
    {
        Component = type;
    }

    public Intent(string action, Android.Net.Uri uri)
    {
        Action = action;
        Data = uri;
    }

    // The class to start (an Activity or a BroadcastReceiver); null for an intent by action.
    public Type Component { get; }

    public string Action { get; }

    public Android.Net.Uri Data { get; }

    public ActivityFlags Flags { get; private set; }

    public Bundle Extras => extras;

    public Intent SetFlags(ActivityFlags flags)
    {
        Flags = flags;
        return this;
    }

    public Intent AddFlags(ActivityFlags flags)
    {
        Flags |= flags;
        return this;
    }

    public Intent PutExtra(string name, string value)
    {
        (extras ??= new Bundle()).PutString(name, value);
        return this;
    }

    public Intent PutExtra(string name, long value)
    {
        (extras ??= new Bundle()).PutLong(name, value);
        return this;
    }

    public string GetStringExtra(string name) => extras?.GetString(name);

    public long GetLongExtra(string name, long defaultValue) => extras?.GetLong(name, defaultValue) ?? defaultValue;
}
