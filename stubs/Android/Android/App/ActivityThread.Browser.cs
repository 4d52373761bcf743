// Stand-in for the Android platform on this machine: the phone's web browser. A VIEW intent for an http(s) address that no activity of the app takes (a custom tab too) opens it over the app, whose front activity pauses and stops; it loads the page with an HttpClient (cookies kept), follows redirects and shows the page's links, which the person follows or leaves (the app comes back to the front). A redirect or link to an address an app activity's VIEW intent filter takes closes the browser and starts that activity with the address as its data.
using System.Net;
using System.Text.RegularExpressions;
using Android.Content;
using Android.OS;

namespace Android.App;

public static partial class ActivityThread
{
    internal static readonly Regex Anchor = new("<a\\s[^>]*href=\"([^\"]*)\"[^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
    internal static readonly Regex Heading = new("<h1[^>]*>(.*?)</h1>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
    private static readonly Regex Tag = new("<[^>]*>");

    private static HttpClient browserClient;
    private static BrowserPage browserPage;
    private static Application browserApplication;
    private static int browserLoads;

    // The page the browser shows over the app; null when it is closed.
    public static BrowserPage Browser => browserApplication == Application ? browserPage : null;

    // The person follows a link of the page the browser shows.
    public static void FollowLink(BrowserLink link)
    {
        if (Browser?.Links.Contains(link) != true)
        {
            throw new InvalidOperationException("The page has no such link.");
        }

        Go(link.Address);
    }

    // The person leaves the browser: it closes and, after the current message, the app comes back to the front.
    public static void LeaveBrowser()
    {
        if (Browser == null)
        {
            throw new InvalidOperationException("The browser is not open.");
        }

        CloseBrowser();
        Post(() =>
        {
            TopActivity?.PerformRestartIfStopped();
            TopActivity?.PerformResume();
        });
    }

    // Opens an http(s) address of a VIEW intent in the browser; false for any other intent.
    private static bool OpenBrowser(Intent intent)
    {
        if (intent.Action != Intent.ActionView || intent.Data?.Scheme is not ("http" or "https"))
        {
            return false;
        }

        if (Browser == null)
        {
            TopActivity?.PerformPause();
            TopActivity?.PerformStop();
            browserApplication = Application;
            browserClient ??= new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() }) { Timeout = TimeSpan.FromSeconds(15) };
        }

        Load(new System.Uri(intent.Data.ToString()));
        return true;
    }

    // Where a redirect or a link leads: an app activity that takes the address (the browser closes), a page to load, or else another app.
    private static void Go(System.Uri address)
    {
        var data = Android.Net.Uri.Parse(address.AbsoluteUri);
        if (Manifest.ActivityFor(data) != null)
        {
            CloseBrowser();
            Launch(new Intent(Intent.ActionView, data), null, -1);
        }
        else if (address.Scheme is "http" or "https")
        {
            Load(address);
        }
        else
        {
            externalIntents.Add(new Intent(Intent.ActionView, data));
            browserPage = browserPage with { Loading = false };
        }
    }

    // Loads the page off the main thread; its answer (a redirect, the page or why it failed) comes back on the main looper, unless the browser moved on.
    private static void Load(System.Uri address)
    {
        var load = ++browserLoads;
        var client = browserClient;
        var main = new Handler(Looper.MainLooper);
        browserPage = new BrowserPage(address, null, Array.Empty<BrowserLink>(), null, true);
        Task.Run(async () =>
        {
            System.Uri redirect = null;
            BrowserPage page;
            try
            {
                using var response = await client.GetAsync(address);
                redirect = (int)response.StatusCode is >= 300 and < 400 && response.Headers.Location != null ? new System.Uri(address, response.Headers.Location) : null;
                var html = await response.Content.ReadAsStringAsync();
                page = new BrowserPage(address, Text(Heading.Match(html).Groups[1].Value),
                    Anchor.Matches(html).Select(m => new BrowserLink(Text(m.Groups[2].Value), new System.Uri(address, WebUtility.HtmlDecode(m.Groups[1].Value)))).ToList(),
                    response.IsSuccessStatusCode ? null : $"{(int)response.StatusCode} {response.ReasonPhrase}", false);
            }
            catch (Exception e) when (e is HttpRequestException or TaskCanceledException)
            {
                page = new BrowserPage(address, null, Array.Empty<BrowserLink>(), e.Message, false);
            }

            main.Post(() =>
            {
                if (load != browserLoads)
                {
                    return;
                }

                if (redirect != null)
                {
                    Go(redirect);
                }
                else
                {
                    browserPage = page;
                }
            });
        });
    }

    internal static string Text(string html) => WebUtility.HtmlDecode(Tag.Replace(html, string.Empty)).Trim();

    private static void CloseBrowser()
    {
        browserLoads++;
        browserPage = null;
        browserApplication = null;
    }

    // The phone's browser forgets its pages and cookies (the app's process ends, or another starts).
    private static void ResetBrowser()
    {
        CloseBrowser();
        browserClient = null;
    }
}

// A page the browser shows: its address, its heading, its links, why it could not load (null when it did), or still loading.
public sealed record BrowserPage(System.Uri Address, string Heading, IReadOnlyList<BrowserLink> Links, string Error, bool Loading);

// A link of a page: its text and where it leads.
public sealed record BrowserLink(string Text, System.Uri Address);
