/*
 * Supplies a constant Scheme value for the QR code scanning interface.
 */
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    public class QRCodeScanService : IQRCodeScanService
    {
        public string Scheme => "v-sydatia.be";
    }
}
