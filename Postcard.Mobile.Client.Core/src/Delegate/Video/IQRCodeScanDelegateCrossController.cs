/*
 * QR-scan results: a URL to open as video, or an error message.
 */
namespace Postcard.Mobile.Client.Core.Delegate.Video;

public interface IQRCodeScanDelegateCrossController
{
    void OpenVideo(string url);
    void ScanError(string error);
}
