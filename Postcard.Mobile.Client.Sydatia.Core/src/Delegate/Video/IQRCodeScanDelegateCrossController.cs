/*
 * Declares two scan outcomes: a URL to open as a video, or an error message.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Video;

public interface IQRCodeScanDelegateCrossController
{
    void OpenVideo(string url);
    void ScanError(string error);
}
