/*
 * Holds Android version data in two forms, version strings and integer version codes, for both the
 * current and the required release. The integer pair allows a plain numeric comparison.
 */
namespace Postcard.Mobile.Client.Core.Models
{
    public class RemoteAndroidConfig
    {
        public RemoteAndroidConfig()
        {
        }

        public string Version { get; set; }

        public int VersionCode { get; set; }

        public string RequiredVersion { get; set; }

        public int RequiredVersionCode { get; set; }
    }
}
