/*
 * Immutable outcome of handling a URL in a web view, with one of four statuses and built only
 * through the static factories. RedirectUrl holds the target for Redirect and the scheme for
 * OpenScheme.
 */
namespace Postcard.Mobile.Client.Core.CrossControllers.Webview
{
    public class UrlHandlerResult
    {
        public string RedirectUrl { get; }

        public UrlHandlerResultStatus Status { get; }

        /// <summary>
        /// Private so every instance comes from a factory; Continue and Cancel leave RedirectUrl
        /// null.
        /// </summary>
        private UrlHandlerResult(UrlHandlerResultStatus status, string redirectUrl = null)
        {
            RedirectUrl = redirectUrl;
            Status = status;
        }

        public static UrlHandlerResult Continue()
        {
            return new UrlHandlerResult(UrlHandlerResultStatus.Continue);
        }

        public static UrlHandlerResult Redirect(string redirectUrl)
        {
            return new UrlHandlerResult(UrlHandlerResultStatus.Redirect, redirectUrl);
        }

        public static UrlHandlerResult Cancel()
        {
            return new UrlHandlerResult(UrlHandlerResultStatus.Cancel);
        }

        public static UrlHandlerResult OpenScheme(string urlScheme)
        {
            return new UrlHandlerResult(UrlHandlerResultStatus.OpenScheme, urlScheme);
        }
    }
}
