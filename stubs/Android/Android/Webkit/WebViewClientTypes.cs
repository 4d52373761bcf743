// Stand-in for the Android platform on this machine: the types of the web view client's callbacks, as the app's web view client delegate declares them; a request carries its address and whether a redirect made it, the others nothing.
namespace Android.Webkit;

public interface IWebResourceRequest
{
    Android.Net.Uri Url { get; }

    bool IsRedirect { get; }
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
