/*
 * Declares one method for each Android WebViewClient callback, with the same name, parameters and
 * return type. An implementer can therefore receive every WebView event through a single object.
 * Both the request-object overloads and the older string-URL overloads are kept for errors,
 * interception and URL overriding. Every member is bodiless, so an implementer must supply all of
 * them.
 */
using Android.Graphics;
using Android.Net.Http;
using Android.OS;
using Android.Views;
using Android.Webkit;
using AndroidX.Fragment.App;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity;

public interface IWebViewClientDelegate
{
    void DoUpdateVisitedHistory(global::Android.Webkit.WebView view, string url, bool isReload);
    void OnFormResubmission(global::Android.Webkit.WebView view, Message dontResend, Message resend);
    void OnLoadResource(global::Android.Webkit.WebView view, string url);
    void OnPageCommitVisible(global::Android.Webkit.WebView view, string url);
    void OnPageFinished(global::Android.Webkit.WebView view, string url);
    void OnPageStarted(global::Android.Webkit.WebView view, string url, Bitmap favicon);
    void OnReceivedClientCertRequest(global::Android.Webkit.WebView view, ClientCertRequest request);
    void OnReceivedError(global::Android.Webkit.WebView view, IWebResourceRequest request, WebResourceError error);
    void OnReceivedError(global::Android.Webkit.WebView view, ClientError errorCode, string description, string failingUrl);
    void OnReceivedHttpAuthRequest(global::Android.Webkit.WebView view, HttpAuthHandler handler, string host, string realm);
    void OnReceivedHttpError(global::Android.Webkit.WebView view, IWebResourceRequest request, WebResourceResponse errorResponse);
    void OnReceivedLoginRequest(global::Android.Webkit.WebView view, string realm, string account, string args);
    void OnReceivedSslError(global::Android.Webkit.WebView view, SslErrorHandler handler, SslError error);
    /// <summary>
    /// In WebViewClient, returning false lets Android kill the app along with the render process;
    /// true means the implementer has dealt with the dead WebView.
    /// </summary>
    bool OnRenderProcessGone(global::Android.Webkit.WebView view, RenderProcessGoneDetail detail);
    void OnScaleChanged(global::Android.Webkit.WebView view, float oldScale, float newScale);
    void OnTooManyRedirects(global::Android.Webkit.WebView view, Message cancelMsg, Message continueMsg);
    void OnUnhandledInputEvent(global::Android.Webkit.WebView view, InputEvent e);
    void OnUnhandledKeyEvent(global::Android.Webkit.WebView view, KeyEvent e);
    /// <summary>
    /// In WebViewClient, a null response lets the WebView load the resource itself, and a non-null
    /// one is served in its place.
    /// </summary>
    WebResourceResponse ShouldInterceptRequest(global::Android.Webkit.WebView view, IWebResourceRequest request);
    WebResourceResponse ShouldInterceptRequest(global::Android.Webkit.WebView view, string url);
    bool ShouldOverrideKeyEvent(global::Android.Webkit.WebView view, KeyEvent e);
    /// <summary>
    /// In WebViewClient, returning true stops the WebView from loading the URL, and false lets the
    /// load go ahead.
    /// </summary>
    bool ShouldOverrideUrlLoading(global::Android.Webkit.WebView view, IWebResourceRequest request);
    bool ShouldOverrideUrlLoading(global::Android.Webkit.WebView view, string url);
}
