/*
 * Declares a read-only Scheme string.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IQRCodeScanService
{
    string Scheme { get; }
}
