/*
 * An overlay variant of ResourceVersions that inherits the Versions dictionary unchanged.
 */
namespace Postcard.Mobile.Client.Core.Models.Resources
{
    public class OverlaysVersions : ResourceVersions
    {
        public OverlaysVersions()
        {
        }
    }
}
