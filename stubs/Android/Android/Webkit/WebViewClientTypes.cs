// Stand-in for the Android platform on this machine: the web view and the types of its client's callbacks, as the app's web view client delegate declares them. No web page is shown or loaded here; the types carry nothing.
using Android.Content;
using Android.Util;

namespace Android.Webkit;

public class WebView : Views.ViewGroup
{
    public WebView(Context context) : base(context)
    {
    }

    public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override void OnLayout(bool changed, int l, int t, int r, int b) => LayoutChildrenAtMargins();
}

public interface IWebResourceRequest
{
}

public class WebResourceError : Java.Lang.Object
{
}

public class WebResourceResponse : Java.Lang.Object
{
}

public class ClientCertRequest : Java.Lang.Object
{
}

public class HttpAuthHandler : Java.Lang.Object
{
}

public class SslErrorHandler : Java.Lang.Object
{
}

public class RenderProcessGoneDetail : Java.Lang.Object
{
}

public enum ClientError
{
    Unknown = -1,
}
