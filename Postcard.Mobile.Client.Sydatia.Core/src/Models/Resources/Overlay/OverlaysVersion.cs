/*
 * Adds nothing to ResourceVersion; it is an overlay-specific version entry.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Overlay
{
    public class OverlaysVersion : ResourceVersion
    {
    }
}
