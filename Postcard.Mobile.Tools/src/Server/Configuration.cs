/*
 * Pairs a server URL with a name; both are fixed by the constructor.
 */
namespace Postcard.Mobile.Tools.Server
{
    public class Configuration
    {
        public string ServerURL { get; }

        public string Name { get; }

        public Configuration(string serverUrl, string name)
        {
            ServerURL = serverUrl;
            Name = name;
        }
    }
}
