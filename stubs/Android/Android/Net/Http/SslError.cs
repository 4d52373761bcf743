// Stand-in for the Android platform on this machine: a web page's certificate error, as the app's web view client delegate names it; no page is loaded here, so none is ever made.
namespace Android.Net.Http;

public class SslError : Java.Lang.Object
{
}
