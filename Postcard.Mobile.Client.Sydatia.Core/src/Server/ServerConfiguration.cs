/*
 * Targets the production server, reading its URL from the user secrets settings on every access.
 */
using Postcard.Mobile.Tools.Server;

namespace Postcard.Mobile.Client.Sydatia.Core.Server;

public class ServerConfiguration : IServerConfiguration
{
    public Configuration Server => new(ProdServerUrl, "Prod");
    public string ProdServerUrl => UserSecretsManager.Settings["ServerUrlProd"];
    public string DevServerUrl => "https://dev-server.example";
}
