/*
 * Configuration model with per-platform version data, a basket reminder integer, two double prices
 * and a file version. iOS keeps only string versions, while Android also pairs each version with
 * an integer version code.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public class RemoteAppConfig
    {
        public RemoteAppConfig() { }

        /// <summary>
        /// iOS and Android stay null unless assigned, so readers must check them before use.
        /// </summary>
        public RemoteiOSConfig iOS { get; set; }

        public RemoteAndroidConfig Android { get; set; }

        public int BasketReminder { get; set; }

        public double CardPrice { get; set; }

        public double CardAbroadPrice { get; set; }

        public int FileVersion { get; set; }
    }

    public class RemoteiOSConfig
    {
        public RemoteiOSConfig() { }
        public string  Version { get; set; }
        public string RequiredVersion { get; set; }
    }
    
    public class RemoteAndroidConfig
    {
        public RemoteAndroidConfig() { }
        public string  Version { get; set; }
        public int VersionCode { get; set; }
        public string RequiredVersion { get; set; }
        public int RequiredVersionCode { get; set; }
    }
}
