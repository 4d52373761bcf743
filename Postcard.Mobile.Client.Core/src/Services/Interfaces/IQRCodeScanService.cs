/*
 * Exposes the scheme string used by QR scanning.
 */
namespace Postcard.Mobile.Client.Core.Services.Interfaces;

public interface IQRCodeScanService
{
    string Scheme { get; }
}
