/*
 * Lists the outcomes a webview URL handler reports: continue, redirect, cancel or open scheme.
 */
using Postcard.Mobile.Client.Core.Models;

namespace Postcard.Mobile.Client.Core.CrossControllers.Webview
{
    public enum UrlHandlerResultStatus
    {
        Continue, 
        Redirect,
        Cancel, 
        OpenScheme
    }
}
