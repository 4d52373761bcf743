// Stand-in for the Android platform on this machine: a web view. It loads a page with an HttpClient that sends the CookieManager's cookies (and the headers the app gives), follows redirects (host names the phone maps are reached at their address), and keeps the page's address, heading, paragraphs and links for the phone's screen; the person follows a link. Each redirect and followed link is first offered to the app's WebViewClient (ShouldOverrideUrlLoading, which may take it), as Android does; an address the app loads itself is not. OnPageStarted and OnPageFinished tell it of each page; an address that is not http(s) does not load.
using System.Net;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;

namespace Android.Webkit;

public class WebView : Views.ViewGroup
{
    private static readonly Regex Paragraph = new("<p[^>]*>(.*?)</p>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
    private WebViewClient client = new();
    private int loads;

    // The phone's name resolution for its web pages: a host name here is reached at the host:port given (set by the device, as a name server would answer).
    public static Dictionary<string, string> Hosts { get; } = new(StringComparer.OrdinalIgnoreCase);

    public WebView(Context context) : base(context)
    {
    }

    public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    // The page shown: its address, heading, paragraphs and links, why it did not load (null when it did), or still loading.
    public string Url { get; private set; }

    public BrowserPage Page { get; private set; }

    public IReadOnlyList<string> Paragraphs { get; private set; } = Array.Empty<string>();

    public void SetWebViewClient(WebViewClient webViewClient) => client = webViewClient;

    public void LoadUrl(string url) => LoadUrl(url, null);

    public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders) => Load(new System.Uri(url), additionalHttpHeaders);

    public void StopLoading() => loads++;

    // The person follows a link of the page.
    public void FollowLink(BrowserLink link)
    {
        if (Page?.Links.Contains(link) != true)
        {
            throw new InvalidOperationException("The page has no such link.");
        }

        Go(link.Address, false);
    }

    protected override void OnLayout(bool changed, int l, int t, int r, int b) => LayoutChildrenAtMargins();

    // A link or a redirect: the app's client may take it; else it loads.
    private void Go(System.Uri address, bool redirect)
    {
        if (!client.ShouldOverrideUrlLoading(this, new Request(Android.Net.Uri.Parse(address.AbsoluteUri), redirect)))
        {
            Load(address, null);
        }
    }

    // Loads the page off the main thread; its answer comes back on the main looper, unless the view moved on.
    private void Load(System.Uri address, IDictionary<string, string> headers)
    {
        var load = ++loads;
        Url = address.AbsoluteUri;
        Page = new BrowserPage(address, null, Array.Empty<BrowserLink>(), null, true);
        Paragraphs = Array.Empty<string>();
        client.OnPageStarted(this, Url, null);
        if (address.Scheme is not ("http" or "https"))
        {
            Show(address, null, "net::ERR_UNKNOWN_URL_SCHEME");
            return;
        }

        var main = new Handler(Looper.MainLooper);
        Task.Run(async () =>
        {
            System.Uri redirect = null;
            string html = null, error = null;
            try
            {
                using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = CookieManager.Instance.Cookies }) { Timeout = TimeSpan.FromSeconds(15) };
                using var message = new HttpRequestMessage(HttpMethod.Get, Hosts.TryGetValue(address.Host, out var reached) ? new System.Uri($"{address.Scheme}://{reached}{address.PathAndQuery}") : address);
                foreach (var header in headers ?? new Dictionary<string, string>())
                {
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }

                using var response = await http.SendAsync(message);
                redirect = (int)response.StatusCode is >= 300 and < 400 && response.Headers.Location != null ? new System.Uri(address, response.Headers.Location) : null;
                html = await response.Content.ReadAsStringAsync();
                error = response.IsSuccessStatusCode ? null : $"{(int)response.StatusCode} {response.ReasonPhrase}";
            }
            catch (Exception e) when (e is HttpRequestException or TaskCanceledException)
            {
                error = e.Message;
            }

            main.Post(() =>
            {
                if (load != loads)
                {
                    return;
                }

                if (redirect != null)
                {
                    Go(redirect, true);
                }
                else
                {
                    Show(address, html, error);
                }
            });
        });
    }

    private void Show(System.Uri address, string html, string error)
    {
        html ??= string.Empty;
        Page = new BrowserPage(address, ActivityThread.Text(ActivityThread.Heading.Match(html).Groups[1].Value),
            ActivityThread.Anchor.Matches(html).Select(m => new BrowserLink(ActivityThread.Text(m.Groups[2].Value), new System.Uri(address, WebUtility.HtmlDecode(m.Groups[1].Value)))).ToList(), error, false);
        Paragraphs = Paragraph.Matches(html).Select(m => ActivityThread.Text(m.Groups[1].Value)).ToList();
        client.OnPageFinished(this, Url);
    }

    private sealed record Request(Android.Net.Uri Url, bool IsRedirect) : IWebResourceRequest;
}

// What the app hears of its web view's pages; by default a web view loads every address itself.
public class WebViewClient : Java.Lang.Object
{
    public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;

    public virtual void OnPageStarted(WebView view, string url, Graphics.Bitmap favicon)
    {
    }

    public virtual void OnPageFinished(WebView view, string url)
    {
    }
}
