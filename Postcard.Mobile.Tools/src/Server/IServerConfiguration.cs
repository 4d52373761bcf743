/*
 * Exposes the server Configuration the app is set up to use.
 */
namespace Postcard.Mobile.Tools.Server
{
    public interface IServerConfiguration
    {
        Configuration Server { get; }
    }
}
