/*
 * Unlike the Android block, this one carries only version strings and no integer codes, so any
 * version comparison works on strings.
 */
namespace Postcard.Mobile.Client.Core.Models
{
    public class RemoteiOSConfig
    {
        public RemoteiOSConfig()
        {
        }

        public string Version { get; set; }

        public string RequiredVersion { get; set; }
    }
}
