/*
 * An overlay-specific ResourceVersion that adds no members beyond Filename.
 */
namespace Postcard.Mobile.Client.Core.Models.Resources
{
    public class OverlaysVersion : ResourceVersion
    {
        public OverlaysVersion()
        {
        }
    }
}
