/*
 * Holds the QR code scan title, help, tutorial and wrong-code texts, each read from L whenever its
 * property is accessed.
 */
namespace Postcard.Mobile.Client.Core.LocalizedModel.QRCodeScan
{
    public class QRCodeScanLocalizedModel
    {
        public string Title => L.qrcode_scan_title;

        public string Help => L.qrcode_scan_help;

        public string Tuto => L.qrcode_scan_tuto;

        public string Wrong => L.qrcode_scan_wrong;
    }
}
