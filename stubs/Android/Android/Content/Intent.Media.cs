// Stand-in for the Android platform on this machine: intents by action alone (the camera's), the URI extra where the camera writes, and whether something on the phone takes an intent.
using Android.App;
using Android.Content.PM;

namespace Android.Content;

public partial class Intent
{
    public Intent(string action)
        : this(action, null)
    {
    }

    // The component that would take the intent: an activity of the app, or the phone's camera or photo picker; null when nothing here does.
    public ComponentName ResolveActivity(PackageManager pm)
    {
        if (Component != null)
        {
            return ActivityThread.Manifest.Activities.ContainsKey(Component) ? new ComponentName(ActivityThread.Manifest.Package, Component.FullName) : null;
        }

        return ActivityThread.Answers(Action) ? new ComponentName("android", Action) : null;
    }

    internal Android.Net.Uri GetUriExtra(string name) => GetParcelableExtra(name) as Android.Net.Uri;
}
