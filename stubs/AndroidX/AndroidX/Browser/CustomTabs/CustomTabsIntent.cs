// Stand-in for AndroidX on this machine: opens a web page in the browser beside the app, here as an intent no activity of the app takes.
using Android.Content;

namespace AndroidX.Browser.CustomTabs;

public class CustomTabsIntent : Java.Lang.Object
{
    public const int ShareStateDefault = 0;

    private CustomTabsIntent()
    {
    }

    // The intent the page opens with; its flags are the caller's to set.
    public Intent Intent { get; } = new(Intent.ActionView, null);

    public void LaunchUrl(Context context, Android.Net.Uri url) => context.StartActivity(new Intent(Intent.ActionView, url).SetFlags(Intent.Flags));

    public class Builder : Java.Lang.Object
    {
        public Builder SetShareState(int shareState) => this;

        public Builder SetDefaultColorSchemeParams(CustomTabColorSchemeParams parameters) => this;

        public Builder SetShowTitle(bool showTitle) => this;

        public Builder AddDefaultShareMenuItem() => this;

        public Builder SetToolbarColor(int color) => this;

        public CustomTabsIntent Build() => new();
    }
}

public class CustomTabColorSchemeParams : Java.Lang.Object
{
    public class Builder : Java.Lang.Object
    {
        public Builder SetToolbarColor(int color) => this;

        public CustomTabColorSchemeParams Build() => new();
    }
}
