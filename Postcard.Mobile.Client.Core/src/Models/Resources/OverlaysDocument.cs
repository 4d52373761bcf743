/*
 * Binds ResourceDocument to overlay subjects and overlay items without adding members.
 */
namespace Postcard.Mobile.Client.Core.Models.Resources
{
    public class OverlaysDocument : ResourceDocument<OverlaySubject, Overlay>
    {
        public OverlaysDocument()
        {
        }
    }
}
