/*
 * Provides the field labels for a debug information view: version number, phone id, email, device
 * and operating system. Each label is read from L on every access.
 */
using Quaritro.Xamarin.Localize.Extensions.CrossPlatform.Interfaces;

namespace Postcard.Mobile.Client.Core.LocalizedModel.DebugInfo
{
    public class DebugInfoLocalizedModel
    {
        public string VersionNumber => L.debug_info_version_number;
        public string PhoneId => L.debug_info_phone_id;
        public string Email => L.debug_info_email;
        public string Device => L.debug_info_device;
        public string OS => L.debug_info_os;
    }
}
