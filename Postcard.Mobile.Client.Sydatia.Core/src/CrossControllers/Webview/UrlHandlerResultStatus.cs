/*
 * Outcomes that a web view URL handler can return for a navigation.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Webview
{
    public enum UrlHandlerResultStatus
    {
        Continue,
        Redirect,
        Cancel,
        OpenScheme
    }
}
