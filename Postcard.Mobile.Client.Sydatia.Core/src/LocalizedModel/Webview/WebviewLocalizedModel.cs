/*
 * Supplies the web view's title, cancel and retry actions, SSL and page-load error texts, and
 * accept and refuse labels.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Webview
{
    public class WebviewLocalizedModel
    {
        public string Title => L.webview_title;
        public string CancelAction => L.webview_cancel_action;
        public string RetryAction => L.webview_retry_action;
        public string ErrorSslTitle => L.webview_error_ssl_title;
        public string ErrorSslMessage => L.webview_error_ssl_message;
        public string PageLoadErrorTitle => L.webview_page_load_error_title;
        public string PageLoadErrorMessage => L.webview_page_load_error_message;
        /// <summary>
        /// Accept and Refuse read shared mp_general_ keys rather than webview_ keys.
        /// </summary>
        public string Accept => L.mp_general_accept;
        public string Refuse => L.mp_general_refuse;
    }
}
