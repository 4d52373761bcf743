// Stand-in for the Android platform on this machine: the attributes .NET for Android turns into manifest entries; here the AndroidManifest.xml is written by hand from them.
using Android.Content.PM;

namespace Android.App;

[AttributeUsage(AttributeTargets.Class)]
public sealed class ActivityAttribute : Attribute
{
    public string Theme { get; set; }

    public string Label { get; set; }

    public ScreenOrientation ScreenOrientation { get; set; }

    public bool NoHistory { get; set; }

    public bool MainLauncher { get; set; }

    public Android.Views.SoftInput WindowSoftInputMode { get; set; }

    public LaunchMode LaunchMode { get; set; }

    public bool Exported { get; set; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class IntentFilterAttribute : Attribute
{
    public IntentFilterAttribute(string[] actions)
    {
        Actions = actions;
    }

    public string[] Actions { get; }

    public string[] Categories { get; set; }

    public string DataScheme { get; set; }

    public string[] DataHosts { get; set; }
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class ApplicationAttribute : Attribute
{
    public bool Debuggable { get; set; }
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class BroadcastReceiverAttribute : Attribute
{
    public bool Enabled { get; set; }

    public bool Exported { get; set; }
}
