/*
 * Binds the generic resource document to overlay subjects and overlay items.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Overlay
{
    public class OverlaysDocument : ResourceDocument<OverlaySubject, Overlay>
    {
    }
}
