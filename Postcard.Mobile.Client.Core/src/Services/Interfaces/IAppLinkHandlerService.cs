/*
 * Opens a link given as a string or a Uri, reporting the outcome as a bool.
 */
namespace Postcard.Mobile.Client.Core.Services.Interfaces;

public interface IAppLinkHandlerService
{
    bool OpenUrl(string url);
    bool OpenUrl(Uri uri);
}
