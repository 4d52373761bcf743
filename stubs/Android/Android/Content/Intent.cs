// Stand-in for the Android platform on this machine: what to start (an activity or receiver class, or an action on a URI), with its flags and extras.
using Android.OS;

namespace Android.Content;

public partial class Intent : Java.Lang.Object
{
    public const string ActionView = "android.intent.action.VIEW";
    public const string ActionPick = "android.intent.action.PICK";
    public const string ActionGetContent = "android.intent.action.GET_CONTENT";
    public const string ActionChooser = "android.intent.action.CHOOSER";
    public const string CategoryDefault = "android.intent.category.DEFAULT";
    public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

    private readonly List<string> categories = new();
    private Bundle extras;

    public Intent()
    {
    }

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
    public Type Component { get; internal set; }

    public string Action { get; private set; }

    public Android.Net.Uri Data { get; private set; }

    public IReadOnlyList<string> Categories => categories;

    // For a chooser: the intent the person chooses an app for.
    public Intent ChooserTarget { get; private set; }

    /// <summary>
    /// The title is dropped and the target kept in a property, whereas Android puts both into the
    /// chooser intent's extras.
    /// </summary>
    public static Intent CreateChooser(Intent target, string title) => new(ActionChooser, null) { ChooserTarget = target };

    public Intent SetAction(string action)
    {
        Action = action;
        return this;
    }

    public Intent SetData(Android.Net.Uri data)
    {
        // Unlike Android, whose setData clears the MIME type, setting the data here leaves Type as
        // it was.
        Data = data;
        return this;
    }

    public Intent SetDataAndType(Android.Net.Uri data, string type) => SetData(data).SetType(type);

    public Intent AddCategory(string category)
    {
        categories.Add(category);
        return this;
    }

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

    public Intent PutExtra(string name, int value)
    {
        (extras ??= new Bundle()).PutInt(name, value);
        return this;
    }

    public Intent PutExtra(string name, bool value)
    {
        (extras ??= new Bundle()).PutBoolean(name, value);
        return this;
    }

    public Intent PutExtra(string name, Bundle value)
    {
        (extras ??= new Bundle()).PutBundle(name, value);
        return this;
    }

    public bool HasExtra(string name) => extras?.ContainsKey(name) == true || GetParcelableExtra(name) != null;

    public string GetStringExtra(string name) => extras?.GetString(name);

    public Bundle GetBundleExtra(string name) => extras?.GetBundle(name);

    public int GetIntExtra(string name, int defaultValue) => extras?.GetInt(name, defaultValue) ?? defaultValue;

    public bool GetBooleanExtra(string name, bool defaultValue) => extras?.GetBoolean(name, defaultValue) ?? defaultValue;

    public long GetLongExtra(string name, long defaultValue) => extras?.GetLong(name, defaultValue) ?? defaultValue;
}
