// Stand-in for the Bolts app links library on this machine: an app link intent carries its link's data in the "al_applink_data" bundle; its target is that data's "target_url", or else the intent's own address.
using Android.Content;

namespace Bolts;

public static class AppLinks
{
    public static Android.OS.Bundle GetAppLinkData(Intent intent) => intent.GetBundleExtra("al_applink_data");

    public static Android.Net.Uri GetTargetUrl(Intent intent)
        => GetAppLinkData(intent)?.GetString("target_url") is { } target ? Android.Net.Uri.Parse(target) : intent.Data;
}
