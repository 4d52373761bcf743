/*
 * A sticker variant of ResourceVersions that inherits the Versions dictionary unchanged.
 */
namespace Postcard.Mobile.Client.Core.Models.Resources
{
    public class StickersVersions : ResourceVersions
    {
        public StickersVersions()
        {
        }
    }
}
