/*
 * Diagnostic details about the app and device: version number, phone id, email, device name and
 * OS, all kept as strings.
 */
namespace Postcard.Mobile.Api.BindingModels
{
    public class DebugInfoBindingModel
    {
        public string VersionNumber { get; set; }
        public string PhoneId { get; set; }
        public string Email { get; set; }
        public string Device { get; set; }
        public string OS { get; set; }
    }
}
