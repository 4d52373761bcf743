// Stand-in for AndroidX on this machine: opens a web page in the browser beside the app, here as an intent no activity of the app takes.
using Android.Content;

namespace AndroidX.Browser.CustomTabs;

public class CustomTabsIntent : Java.Lang.Object
{
    public const int ShareStateDefault = 0;

    private CustomTabsIntent()
    {
    }

    public Intent Intent { get; private set; }

    public void LaunchUrl(Context context, Android.Net.Uri url)
    {
        Intent = new Intent(Intent.ActionView, url).SetFlags(Intent?.Flags ?? 0);
        context.StartActivity(Intent);
    }

    public class Builder : Java.Lang.Object
    {
        public Builder SetShareState(int shareState) => this;

        public Builder SetDefaultColorSchemeParams(CustomTabColorSchemeParams parameters) => this;

        public Builder SetShowTitle(bool showTitle) => this;

        public CustomTabsIntent Build() => new() { Intent = new Intent(Intent.ActionView, null) };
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
