/*
 * Root of the remote configuration. It holds per-platform iOS and Android blocks, a BasketReminder
 * count, CardPrice and CardAbroadPrice as doubles, and a file version number. Both platform blocks
 * stay null unless set.
 */
namespace Postcard.Mobile.Client.Core.Models
{
    public class RemoteAppConfig
    {
        public RemoteAppConfig()
        {
        }

        public RemoteiOSConfig iOS { get; set; }

        public RemoteAndroidConfig Android { get; set; }

        public int BasketReminder { get; set; }

        public double CardPrice { get; set; }

        public double CardAbroadPrice { get; set; }

        public int FileVersion { get; set; }
    }
}
